/*
 * Keeps reusable Unity GameObjects in pools keyed by a decorated name. Each key holds an in-use
 * set and an idle set, and objects are handed out through plain callbacks, index-tagged callbacks
 * or awaitable tasks. Before any lookup, the requested name is rejected or rewritten by rules that
 * depend on the current play mode, battle mode, difficulty and guide progress, so a caller may
 * receive null or an object named differently from its request. An idle object is reused when one
 * exists; otherwise the asset is loaded through ObjectPoolAssetManager, instantiated, passed
 * through the IObjectDecorateStrategy and recorded as in use. returnObjectToPool moves objects
 * back into the idle set under an inactive sleep parent, and the preload methods fill idle sets
 * ahead of time. Get the instance through DefaultObjectPool, because only that getter creates the
 * dictionary and the sleep parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;


/// <summary>
/// Lives on a single GameObject created on demand by DefaultObjectPool. The pool dictionary belongs
/// to that instance, while the sleep parent is static and is rebuilt together with the instance.
/// </summary>
public class ObjectPool : MonoBehaviour
{

    /// <summary>
    /// Created lazily by DefaultObjectPool. Unity's bool conversion treats a destroyed instance as
    /// false, so the getter builds a new pool after the old one has been destroyed.
    /// </summary>
    private static ObjectPool sharedObjectPool;

    /// <summary>
    /// Inactive parent for every idle object. disableOldGameObject moves returned objects under it,
    /// and enableOldGameObject detaches them again. Because children are destroyed with their
    /// parent, idle objects disappear if this object is destroyed.
    /// </summary>
    private static GameObject sleepObject;
    /// <summary>
    /// Maps a pool key, the decorated name from ObjectPoolAssetManager, to exactly two HashSets.
    /// Index 0 holds objects currently handed out and index 1 holds idle ones ready for reuse.
    /// Every path that creates an entry adds both sets in this order, and every reader casts them
    /// back to HashSet&lt;GameObject&gt; by position.
    /// </summary>
    private IDictionary<string, IList<ICollection<GameObject>>> pools;

    /// <summary>
    /// Applied to each object handed out or preloaded. It receives the requested name and a z value
    /// and may return a different GameObject, which is why every caller reassigns obj from its
    /// result.
    /// </summary>
    private IObjectDecorateStrategy myObjectDecorateStrategy;

    /// <summary>
    /// Read from the statistics service on each access rather than cached, so a change of play mode
    /// affects the very next request.
    /// </summary>
    private GAMEPLAYMODE CurPlayMode => CurGamestaticService.GetStartGameMode();

    /// <summary>
    /// Resolved through the service factory each time it is read; both the play mode and the battle
    /// mode come from this service.
    /// </summary>
    private GameStatisticsService CurGamestaticService => JinxServiceFactory.SharedJinxServiceFactory()
        .GetGameStatisticsService();

    /// <summary>
    /// Shared player whose in-game data supplies difficulty, the current sub-level number and the
    /// per-battle-mode configs used by the name rules.
    /// </summary>
    private Player curPlayer => Player.sharedPlayer();
    
    /// <summary>
    /// Becomes true once IniteInGame has run inside the game scene. It is never reset, so
    /// iSBossLevel keeps the value computed for the first in-game request this instance handled.
    /// </summary>
    private bool isInite;

    /// <summary>
    /// Consulted only in CHUNJIE, CHUNJIE_LAST and RouGe modes, to pick which config replaces
    /// Energy names.
    /// </summary>
    private GameBattleMode CurBattleModel =>
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel();

    /// <summary>
    /// Assigned only in DARK and GOLDCITY modes; read when choosing the boss variant of the
    /// QUASAVIK icon.
    /// </summary>
    private bool iSBossLevel;

    /// <summary>
    /// Passed unchanged to every ObjectPoolAssetManager load call; nothing in this class sets it to
    /// true.
    /// </summary>
    private bool needCache = false;

    /// <summary>
    /// Unity calls Awake during AddComponent on an active GameObject, so the strategy already
    /// exists when DefaultObjectPool returns a new instance.
    /// </summary>
    void Awake()
    {
        myObjectDecorateStrategy = new ObjectDecorateStrategy();
    }

    /// <summary>
    /// Cancels pending delayed returns; an object still waiting in
    /// returnObjectToPoolWithDelayPrivate is then never moved to the idle set.
    /// </summary>
    void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Works out, once per instance, whether the current level is a boss level, reading the
    /// iSBigReward flag of the current DARK or GOLDCITY level's reward data. It only commits while
    /// the active scene is SC_Game; called from any other scene it does nothing and tries again on
    /// the next request. In other play modes it still marks itself done and leaves iSBossLevel
    /// false.
    /// </summary>
    private void IniteInGame()
    {
        if (!isInite)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SC_Game")
            {
                if (CurPlayMode == GAMEPLAYMODE.DARK)
                {
                    // The level's Index selects the matching reward entry; GOLDCITY below reads
                    // the same pair of values from its own level data.
                    var Index = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurJinxLevelModeData().Index;

                    var LevelReward =
                        JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                            .GetJinxCurLevelRewardData(Index);
                    iSBossLevel = LevelReward.iSBigReward;
                }
                else if (CurPlayMode == GAMEPLAYMODE.GOLDCITY)
                {
                    var Index = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurGoldCityJinxLevelModeData().Index;

                    var LevelReward =
                        JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                            .GetJinxGoldCityCurLevelRewardData(Index);
                    iSBossLevel = LevelReward.iSBigReward;
                }

                // Set inside the scene check, so requests made before entering the game scene
                // don't freeze the boss flag.
                isInite = true;
            }
        }
    }

    /// <summary>
    /// Builds the pool GameObject, the inactive sleep parent and the dictionary on first access,
    /// and again whenever the previous pool was destroyed. The new dictionary starts empty, so
    /// pools from a destroyed instance are not carried over.
    /// </summary>
    public static ObjectPool DefaultObjectPool
    {
        get
        {
            if (!sharedObjectPool)
            {
                sharedObjectPool = new GameObject("Default Object Pool").AddComponent<ObjectPool>();

                // Rebuilt in step with the pool so that disableOldGameObject always has a live
                // parent to attach returned objects to.
                sleepObject = new GameObject("sleep object");
                // An inactive parent hides every child in the hierarchy, on top of each child's
                // own SetActive(false).
                sleepObject.SetActive(false);

                // Assigned only here, which is why instances must be reached through this property
                // before any pool method is called.
                sharedObjectPool.pools =
                    new Dictionary<string, IList<ICollection<GameObject>>>();
            }

            return sharedObjectPool;
        }
    }

    //if isChange is true, then the object will be change while enemies with E_N_N
    public void GetWeaponFromPool(string objectName, Action<GameObject> CallBack, bool isList = false,
        bool isShareMater = false,
        Transform bornTransform = null, Transform localTransform = null, bool isChange = true)
    {
        // With shared materials the object is passed straight through. Otherwise the caller's
        // callback is wrapped so the object gets a ZuoLuoShaderDataManager, added if absent,
        // initialised with isList before the caller sees it.
        if (isShareMater)
        {
            GetObjectFromPool(objectName, CallBack, bornTransform, localTransform, isChange);
        }
        else
        {
            // The wrapper runs exactly when GetObjectFromPool would have run the caller's
            // callback: at once for a reused idle object, or after the asset load for a new one.
            GetObjectFromPool(objectName, (gameobject) =>
            {
                if (gameobject.GetComponent<ZuoLuoShaderDataManager>() == null)
                {
                    gameobject.AddComponent<ZuoLuoShaderDataManager>();
                }

                // IniteData runs on every hand-out, including reused objects that already carry
                // the component.
                gameobject.GetComponent<ZuoLuoShaderDataManager>().IniteData(isList);
                CallBack.Invoke(gameobject);
            }, bornTransform, localTransform, isChange, true);
        }
    }

    public void CopyWeaponFromPool(string objectName, Action<GameObject> CallBack, bool isList = false,
        bool isShareMater = false,
        Transform bornTransform = null, Transform localTransform = null, bool isChange = true)
    {
        // Same material handling as GetWeaponFromPool, but built on CopyObjectFromPool. The caller
        // therefore receives a fresh clone that neither pool set tracks.
        if (isShareMater)
        {
            CopyObjectFromPool(objectName, CallBack, bornTransform, localTransform, isChange);
        }
        else
        {
            CopyObjectFromPool(objectName, (gameobject) =>
            {
                if (gameobject.GetComponent<ZuoLuoShaderDataManager>() == null)
                {
                    gameobject.AddComponent<ZuoLuoShaderDataManager>();
                }

                gameobject.GetComponent<ZuoLuoShaderDataManager>().IniteData(isList);
                CallBack.Invoke(gameobject);
            }, bornTransform, localTransform, isChange, true);
        }
    }

    //if isChange is true, then the object will be change while enemies with E_N_N
    public void GetObjectFromPool(string objectName, Action<GameObject> CallBack, Transform bornTransform = null,
        Transform localTransform = null, bool isChange = true, bool isNeedIniteNew = false)
    {
        // Must run before the name rules, because the boss-icon rule further down reads
        // iSBossLevel.
        IniteInGame();
        // Names with these four n2 prefixes are rejected in every mode: the callback receives null
        // and nothing is pooled, so every caller must handle a null GameObject.
        if (objectName.StartsWith("E_N_N30_n2") ||
            objectName.StartsWith("E_N_N20_n2") ||
            objectName.StartsWith("E_N_N10_n2") ||
            objectName.StartsWith("E_N_N00_n2"))
        {
            CallBack?.Invoke(null);
            return;
        }

        if (objectName.StartsWith("E_N_N30_n1") ||
            objectName.StartsWith("E_N_N20_n1") ||
            objectName.StartsWith("E_N_N10_n1") ||
            objectName.StartsWith("E_N_N00_n1"))
        {
            // The n1 variants are rejected only in EASYTTRAVEL; other modes let them through to
            // the later rules.
            if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
            {
                CallBack?.Invoke(null);
                return;
            }
        }

        // In EASYTTRAVEL, E_N_T objects need difficulty level 2 or higher; at 0 or 1 the request
        // yields null.
        if (objectName.StartsWith("E_N_T") &&
            curPlayer.ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel() < 2 &&
            CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
        {
            CallBack?.Invoke(null);
            return;
        }

        if (objectName.StartsWith("E_N_G") &&
            curPlayer.ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel() < 3 &&
            CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
        {
            // Below difficulty 3 in EASYTTRAVEL, every capital G in the name becomes N, e.g.
            // E_N_G10_n3 turns into E_N_N10_n3. This runs after the prefix filters above, so the
            // rewritten name is not tested against them again.
            objectName = objectName.Replace("G", "N");
        }

        //Energy becomes COIN while the guide is not complete and in some modes
        if (objectName.StartsWith("Energy"))
        {
            // Any of the three conditions below turns an Energy request into COIN. Once renamed,
            // later Energy checks in this method no longer match.
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
            {
                objectName = "COIN";
            }

            // isNoFeverEasyMode is a static flag on the factory, read at request time.
            if (CurPlayMode==GAMEPLAYMODE.EASYTTRAVEL && JinxServiceFactory.isNoFeverEasyMode)
            {
                objectName = "COIN";
            }

            if (CurPlayMode==GAMEPLAYMODE.JINBI_EVENT)
            {
                objectName = "COIN";
            }
        }

        // DARK and GOLDCITY share one set of rules; every other mode goes to the else branch
        // further down.
        if (CurPlayMode == GAMEPLAYMODE.DARK || CurPlayMode == GAMEPLAYMODE.GOLDCITY)
        {
            //CoinBomb
            if (objectName.StartsWith("Energy"))
            {
                // In these two modes Energy always becomes COIN, whether or not the guide step
                // above applied.
                objectName = "COIN";
            }

            if (objectName.StartsWith("CheckPoint"))
            {
                // The level name list comes from the GOLDCITY or the DARK level data, depending on
                // the mode.
                List<String> LevelName;
                if (CurPlayMode == GAMEPLAYMODE.GOLDCITY)
                {
                    LevelName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurGoldCityJinxLevelModeData().LevelName;
                }
                else if (CurPlayMode == GAMEPLAYMODE.DARK)
                {
                    LevelName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurJinxLevelModeData().LevelName;
                }
                else
                {
                    LevelName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurJinxLevelModeData().LevelName;
                }


                if (CurPlayMode == GAMEPLAYMODE.DARK)
                {
                    // The last sub-level gets the true variant. With 5 level names, Count - 1 is
                    // 4, so CurSmallLevelModeNumb 4 or more gives CheckPoint_true and 3 gives
                    // CheckPoint_false. GOLDCITY uses its own pair of names with the same
                    // comparison.
                    if (LevelName.Count - 1 <= curPlayer.ingamedatamanager.CurSmallLevelModeNumb)
                    {
                        objectName = "CheckPoint_true";
                    }
                    else
                    {
                        objectName = "CheckPoint_false";
                    }
                }
                else if (CurPlayMode == GAMEPLAYMODE.GOLDCITY)
                {
                    if (LevelName.Count - 1 <= curPlayer.ingamedatamanager.CurSmallLevelModeNumb)
                    {
                        objectName = "CheckPoint_GoldCityTrue";
                    }
                    else
                    {
                        objectName = "CheckPoint_GoldCityFalse";
                    }
                }
            }

            // These pickups are removed entirely in DARK and GOLDCITY. The check runs after the
            // Energy rename, so COIN is not affected.
            if (objectName.Equals("knief") || objectName.Equals("shield") || objectName.Equals("doubleEnergy") ||
                objectName.Equals("inGameTool"))
            {
                CallBack?.Invoke(null);
                return;
            }

            //Boss enable defferent icon
            if (objectName.StartsWith("IO_SlD_w3_h1_QUASAVIK"))
            {
                // iSBossLevel comes from IniteInGame; on non-boss levels the requested icon name
                // stays as it is.
                if (iSBossLevel==true)
                {
                    objectName = "IO_SlD_QUASAVIK_XP_Dark";
                }
            }
        }
        else //RouGe CHUNJIE
        {
            // CHUNJIE, CHUNJIE_LAST and RouGe drop doubleEnergy, inGameTool and every E_N_T name,
            // then apply swaps specific to the battle mode.
            if (CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST ||CurPlayMode ==GAMEPLAYMODE.RouGe)
            {
                if (objectName.Equals("doubleEnergy") ||
                    objectName.Equals("inGameTool") ||
                    objectName.StartsWith("E_N_T"))
                {
                    CallBack?.Invoke(null);
                    return;
                }

                // Each battle mode replaces an Energy name with the path returned by its own
                // in-game config. A name already turned into COIN above no longer matches, and
                // unlisted battle modes change nothing.
                switch (CurBattleModel)
                {
                    case GameBattleMode.BaZi:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName = curPlayer.ingamedatamanager.mDaBaInGameConfig.GetHuoBiGamePerfebLuJin();
                        }

                        if (objectName.StartsWith("E_N_N") && isChange)
                        {
                            // Integer Random.Range(0, 100) yields 0 through 99. Rolls 25 through
                            // 75, which are 51 of the 100 values, keep the enemy; the other 49
                            // switch it to BaseE_N_C. For example, 10 or 80 gives BaseE_N_C while
                            // 50 keeps the name. With isChange false no roll is made.
                            var randomNumb = UnityEngine.Random.Range(0, 100);
                            if (randomNumb >= 25 && randomNumb <= 75)
                            {
                            }
                            else
                            {
                                objectName = "BaseE_N_C";
                            }
                        }

                        break;
                    case GameBattleMode.WenHaoXiangZi:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName =
                                curPlayer.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                    case GameBattleMode.BuLang:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName = curPlayer.ingamedatamanager.mBuLangInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                    case GameBattleMode.GoodBadBuLang:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName =
                                curPlayer.ingamedatamanager.mGoodBadBuLangInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                    case GameBattleMode.WuSuoPu:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName = curPlayer.ingamedatamanager.mWuSuoPuInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                }
            }
            else if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL||CurPlayMode ==GAMEPLAYMODE.JINBI_EVENT)
            {
                // EASYTTRAVEL and JINBI_EVENT reject doubleEnergy and inGameTool outright and turn
                // shield into knief.
                if (objectName.Equals("doubleEnergy") ||
                    objectName.Equals("inGameTool"))
                {
                    CallBack?.Invoke(null);
                    return;
                }
                
                //EasyTravel doesn't show doubleEnergy, shield becomes knief
                if (objectName.Equals("shield"))
                {
                    objectName = "knief";
                }
            }
            else
            {
                //otherwise, shield may become knief or doubleEnergy at random
                if (objectName.Equals("shield"))
                {
                    // Integer Random.Range(0, 3) returns 0, 1 or 2 with equal chance: 0 keeps
                    // shield, 1 gives knief and 2 gives doubleEnergy.
                    switch (UnityEngine.Random.Range(0, 3))
                    {
                        case 1:
                            objectName = "knief";
                            break;
                        case 2:
                            objectName = "doubleEnergy";
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        //return object in the pool(any gameObject per frame will return this function to retrive the pool_name)
        IList<ICollection<GameObject>> pool = null;
        // The pool key is the decorated name, while handed-out objects carry objectName.
        // returnObjectToPool recomputes GetDecorateName from the object's name, which finds this
        // same entry as long as the name isn't changed while the object is out.
        string name = ObjectPoolAssetManager.ShareSingleTon.GetDecorateName(objectName);
        pools.TryGetValue(name, out pool);


        //3D optimize
        float bornZ = 0;
        // bornZ defaults to 0 without a spawn transform and is only forwarded to the decorate
        // strategy.
        if (bornTransform == null)
        {
            bornZ = 0;
        }
        else
        {
            bornZ = bornTransform.position.z;
        }


        //first time use the pool,
        if (pool == null)
        {
            // The entry is created even when the request goes on to load an asset, so the loaded
            // object has an in-use set to be recorded in.
            pool = new List<ICollection<GameObject>>(2);
            pool.Add(new HashSet<GameObject>());
            pool.Add(new HashSet<GameObject>());
            pools[name] = pool;
        }

        // Index 0 is the in-use set and index 1 the idle set, as laid out when the entry was
        // created.
        HashSet<GameObject> usedPool = (HashSet<GameObject>) pool[0];
        HashSet<GameObject> unUsedPool = (HashSet<GameObject>) pool[1];


        //use object in the unused pool as prority
        if (unUsedPool.Count > 0)
        {
            // A HashSet has no defined order, so whichever idle object enumerates first is reused.
            // The enumerator is not advanced after the set changes, which avoids the exception a
            // modified collection would raise.
            using (IEnumerator<GameObject> iter = unUsedPool.GetEnumerator())
            {
                iter.MoveNext();
                GameObject obj = iter.Current;
                // Reactivation and detaching from the sleep parent happen before the move between
                // sets and before decoration.
                enableOldGameObject(obj);
                unUsedPool.Remove(obj);
                usedPool.Add(obj);


                //3D optimize
                obj = myObjectDecorateStrategy.DecorateObject(obj, objectName, bornZ);

                // Every handed-out object starts at (-9999, -9999, -9999), whether it was reused
                // or newly loaded.
                obj.transform.position = new Vector3(-9999, -9999, -9999);
                // Renamed after decoration to the final requested name. Unlike the load path, LM_
                // and f_SD_ names are not kept here.
                obj.name = objectName;


                // For a reused object the callback runs synchronously, before GetObjectFromPool
                // returns.
                CallBack?.Invoke(obj);
            }
        }
        else //othewise, read objects from asset, register them in the pool and retun them in a call back
        {
            // The request state travels through the asset manager in this object and comes back as
            // res, so the load callback reads its values from res instead of this call's locals.
            ObjectPoolIniteCallBackData tmep = new ObjectPoolIniteCallBackData()
            {
                objName = objectName,
                bornZ = bornZ,
                callBack = CallBack,
                usedPool = usedPool
            };


            // Loads by pool key. The callback may run after this method has returned, and each
            // request that finds the idle set empty instantiates its own object.
            BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.IniteZiYuanLuJin(name, tmep,
                (gameobject, res) =>
                {

                    // The loaded asset itself is never pooled; only instances made from it are.
                    GameObject obj = GameObject.Instantiate(gameobject);

                    string objName = res.objName;
                    if (BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.GetDecorateName(objName)
                        .StartsWith("LVL"))
                    {
                        // Objects whose pool key starts with LVL get RoadMainTexture.Get applied
                        // once, at creation; later reuse skips it.
                        RoadMainTexture.Get(obj);
                    }


                    //3D optimize
                    obj = myObjectDecorateStrategy.DecorateObject(obj, objName, res.bornZ);
                    // Names starting with LM_ or f_SD_ keep the name they have after decoration;
                    // all others take the requested name.
                    if (!obj.name.StartsWith("LM_") && !obj.name.StartsWith("f_SD_"))
                    {
                        obj.name = objName;
                    }

                    enableOldGameObject(obj);
                    // Recorded in the in-use set captured before the load, so a later
                    // returnObjectToPool moves it to the idle set.
                    res.usedPool.Add(obj);
                    obj.transform.position = new Vector3(-9999, -9999, -9999);
                    res.callBack?.Invoke(obj);
                },needCache);
        }
    }
    
    
        //if isChange is true, then the object will be change while enemies with E_N_N
    public void CopyObjectFromPool(string objectName, Action<GameObject> CallBack, Transform bornTransform = null,
        Transform localTransform = null, bool isChange = true, bool isNeedIniteNew = false)
    {
        // Same rejections and renames as GetObjectFromPool. The difference is at the end: the
        // caller always gets a new clone, and pooled objects stay idle.
        IniteInGame();
        // The four n2 prefixes yield null here too, before any other rule.
        if (objectName.StartsWith("E_N_N30_n2") ||
            objectName.StartsWith("E_N_N20_n2") ||
            objectName.StartsWith("E_N_N10_n2") ||
            objectName.StartsWith("E_N_N00_n2"))
        {
            CallBack?.Invoke(null);
            return;
        }

        if (objectName.StartsWith("E_N_N30_n1") ||
            objectName.StartsWith("E_N_N20_n1") ||
            objectName.StartsWith("E_N_N10_n1") ||
            objectName.StartsWith("E_N_N00_n1"))
        {
            // Only EASYTTRAVEL rejects the n1 prefixes.
            if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
            {
                CallBack?.Invoke(null);
                return;
            }
        }

        // Requires difficulty level 2 or higher in EASYTTRAVEL for E_N_T names.
        if (objectName.StartsWith("E_N_T") &&
            curPlayer.ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel() < 2 &&
            CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
        {
            CallBack?.Invoke(null);
            return;
        }

        if (objectName.StartsWith("E_N_G") &&
            curPlayer.ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel() < 3 &&
            CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
        {
            // Replaces every capital G with N, as in GetObjectFromPool.
            objectName = objectName.Replace("G", "N");
        }

        //Energy becomes COIN while the guide is not complete and in some modes
        if (objectName.StartsWith("Energy"))
        {
            // The guide check, the no-fever easy mode and JINBI_EVENT each turn Energy into COIN.
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
            {
                objectName = "COIN";
            }
            
            if (CurPlayMode==GAMEPLAYMODE.EASYTTRAVEL && JinxServiceFactory.isNoFeverEasyMode)
            {
                objectName = "COIN";
            }

            if (CurPlayMode==GAMEPLAYMODE.JINBI_EVENT)
            {
                objectName = "COIN";
            }
        }

        if (CurPlayMode == GAMEPLAYMODE.DARK || CurPlayMode == GAMEPLAYMODE.GOLDCITY)
        {
            //CoinBomb
            if (objectName.StartsWith("Energy"))
            {
                // DARK and GOLDCITY always turn any remaining Energy name into COIN.
                objectName = "COIN";
            }

            if (objectName.StartsWith("CheckPoint"))
            {
                List<String> LevelName;
                if (CurPlayMode == GAMEPLAYMODE.GOLDCITY)
                {
                    LevelName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurGoldCityJinxLevelModeData().LevelName;
                }
                else if (CurPlayMode == GAMEPLAYMODE.DARK)
                {
                    LevelName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurJinxLevelModeData().LevelName;
                }
                else
                {
                    LevelName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurJinxLevelModeData().LevelName;
                }


                if (CurPlayMode == GAMEPLAYMODE.DARK)
                {
                    // Same last-sub-level comparison: with 3 level names, sub-level 2 gives the
                    // true variant and 1 the false one.
                    if (LevelName.Count - 1 <= curPlayer.ingamedatamanager.CurSmallLevelModeNumb)
                    {
                        objectName = "CheckPoint_true";
                    }
                    else
                    {
                        objectName = "CheckPoint_false";
                    }
                }
                else if (CurPlayMode == GAMEPLAYMODE.GOLDCITY)
                {
                    if (LevelName.Count - 1 <= curPlayer.ingamedatamanager.CurSmallLevelModeNumb)
                    {
                        objectName = "CheckPoint_GoldCityTrue";
                    }
                    else
                    {
                        objectName = "CheckPoint_GoldCityFalse";
                    }
                }
            }

            // Pickups rejected in DARK and GOLDCITY, as in GetObjectFromPool.
            if (objectName.Equals("knief") || objectName.Equals("shield") || objectName.Equals("doubleEnergy") ||
                objectName.Equals("inGameTool"))
            {
                CallBack?.Invoke(null);
                return;
            }

            //Boss enable defferent icon
            if (objectName.StartsWith("IO_SlD_w3_h1_QUASAVIK"))
            {
                if (iSBossLevel==true)
                {
                    objectName = "IO_SlD_QUASAVIK_XP_Dark";
                }
            }
        }
        else //RouGe CHUNJIE
        {
            if (CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST ||CurPlayMode ==GAMEPLAYMODE.RouGe)
            {
                if (objectName.Equals("doubleEnergy") ||
                    objectName.Equals("inGameTool") ||
                    objectName.StartsWith("E_N_T"))
                {
                    CallBack?.Invoke(null);
                    return;
                }

                switch (CurBattleModel)
                {
                    case GameBattleMode.BaZi:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName = curPlayer.ingamedatamanager.mDaBaInGameConfig.GetHuoBiGamePerfebLuJin();
                        }

                        if (objectName.StartsWith("E_N_N") && isChange)
                        {
                            // Same 51-in-100 chance of keeping an E_N_N enemy as in
                            // GetObjectFromPool; otherwise BaseE_N_C is copied.
                            var randomNumb = UnityEngine.Random.Range(0, 100);
                            if (randomNumb >= 25 && randomNumb <= 75)
                            {
                            }
                            else
                            {
                                objectName = "BaseE_N_C";
                            }
                        }

                        break;
                    case GameBattleMode.WenHaoXiangZi:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName =
                                curPlayer.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                    case GameBattleMode.BuLang:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName = curPlayer.ingamedatamanager.mBuLangInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                    case GameBattleMode.GoodBadBuLang:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName =
                                curPlayer.ingamedatamanager.mGoodBadBuLangInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                    case GameBattleMode.WuSuoPu:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName = curPlayer.ingamedatamanager.mWuSuoPuInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                }
            }
            else if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL|| CurPlayMode ==GAMEPLAYMODE.JINBI_EVENT)
            {
                if (objectName.Equals("doubleEnergy") ||
                    objectName.Equals("inGameTool"))
                {
                    CallBack?.Invoke(null);
                    return;
                }
                
                //EasyTravel doesn't show doubleEnergy, shield becomes knief
                if (objectName.Equals("shield"))
                {
                    objectName = "knief";
                }
            }
            else
            {
                //otherwise, shield may become knief or doubleEnergy at random
                if (objectName.Equals("shield"))
                {
                    // One third each for keeping shield, knief and doubleEnergy.
                    switch (UnityEngine.Random.Range(0, 3))
                    {
                        case 1:
                            objectName = "knief";
                            break;
                        case 2:
                            objectName = "doubleEnergy";
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        //return object in the pool(any gameObject per frame will return this function to retrive the pool_name)
        IList<ICollection<GameObject>> pool = null;
        // Pool key derived the same way as in GetObjectFromPool, so copies and regular hand-outs
        // share one entry.
        string name = ObjectPoolAssetManager.ShareSingleTon.GetDecorateName(objectName);
        pools.TryGetValue(name, out pool);


        //3D optimize
        float bornZ = 0;
        if (bornTransform == null)
        {
            bornZ = 0;
        }
        else
        {
            bornZ = bornTransform.position.z;
        }


        //first time use the pool,
        if (pool == null)
        {
            // The entry is created up front so the load path below can file the loaded original
            // into it.
            pool = new List<ICollection<GameObject>>(2);
            pool.Add(new HashSet<GameObject>());
            pool.Add(new HashSet<GameObject>());
            pools[name] = pool;
        }


        //use object in the unused pool as prority
        HashSet<GameObject> unUsedPool = (HashSet<GameObject>) pool[1];
            
        // Only the idle set is read; copies never touch the in-use set.
        if (unUsedPool.Count > 0)
        {
            using (IEnumerator<GameObject> iter = unUsedPool.GetEnumerator())
            {
                iter.MoveNext();
                // Clones the first idle object instead of taking it, so the idle set keeps its
                // size and the clone is tracked by neither set. Returning the clone through
                // returnObjectToPool adds it to the idle set, so each copy-and-return grows the
                // pool by one.
                GameObject obj = GameObject.Instantiate(iter.Current);
                // The source is inactive under the sleep parent, so the clone starts inactive;
                // this call detaches and activates it.
                enableOldGameObject(obj);
                //3D optimize
                obj = myObjectDecorateStrategy.DecorateObject(obj, objectName, bornZ);

                obj.transform.position = new Vector3(-9999, -9999, -9999);
                // The clone is named by the requested name, which maps back to this pool's key on
                // return.
                obj.name = objectName;


                CallBack?.Invoke(obj);
            }
        }
        else //othewise, read objects from asset, register them in the pool and retun them in a call back
        {
            // usedPool is left null because the loaded object goes to the idle set instead of the
            // in-use set.
            ObjectPoolIniteCallBackData tmep = new ObjectPoolIniteCallBackData()
            {
                objName = objectName,
                bornZ = bornZ,
                callBack = CallBack,
                usedPool = null
            };


            BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.IniteZiYuanLuJin(name, tmep,
                (gameobject, res) =>
                {

                    GameObject obj = GameObject.Instantiate(gameobject);

                    // tmep is read directly here; it is the same object the asset manager passes
                    // back as res.
                    string objName = tmep.objName;
                    if (BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.GetDecorateName(objName)
                        .StartsWith("LVL"))
                    {
                        RoadMainTexture.Get(obj);
                    }


                    //3D optimize
                    obj = myObjectDecorateStrategy.DecorateObject(obj, objName, tmep.bornZ);
                    if (!obj.name.StartsWith("LM_") && !obj.name.StartsWith("f_SD_"))
                    {
                        obj.name = objName;
                    }

                    
                    
                    //keep the loaded object in the pool and hand out a copy
                    returnObjectToPool(obj);
                    // The loaded instance is now idle, inactive and under the sleep parent, so it
                    // stays in the pool as the source for later copies. The clone made from it
                    // starts inactive too, hence the enableOldGameObject call below.
                    obj = GameObject.Instantiate(obj);
                    
                    
                    enableOldGameObject(obj);
                    obj.transform.position = new Vector3(-9999, -9999, -9999);
                    // The caller receives only the clone; the pooled original is never handed out
                    // by this method.
                    tmep.callBack?.Invoke(obj);
                },needCache);
        }
    }

    //return object to the pool with a delay
    public void returnObjectToPoolWithDelay(GameObject obj, float delay = 0f)
    {
        // Runs the delay as a coroutine on this pool, so the return is tied to this pool's
        // lifetime.
        StartCoroutine(returnObjectToPoolWithDelayPrivate(obj, delay));
    }

    /// <summary>
    /// Waits, then hands the object to returnObjectToPool unchanged.
    /// </summary>
    IEnumerator returnObjectToPoolWithDelayPrivate(GameObject obj, float delay)
    {
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the return is postponed.
        yield return new WaitForSeconds(delay);
        returnObjectToPool(obj);
    }

    //return object to the pool,it will add to the "used" pool for later reuse,
    public void returnObjectToPool(GameObject gameObject)
    {
        // Unity's null check also matches destroyed objects, so those are skipped instead of
        // pooled.
        if (gameObject == null)
        {
            return;
        }



        // An object with this exact name is left untouched: not disabled, not pooled and not
        // destroyed.
        if (gameObject.name == "road-Fever-Start")
        {
            return;
        }

        // Monster movement is switched off before pooling; nothing in this class turns it back on
        // when the object is handed out again.
        if (gameObject.GetComponent<Monster>() != null)
        {
            if (gameObject.GetComponent<Monster>().MonsterbasicMovement != null)
            {
                gameObject.GetComponent<Monster>().MonsterbasicMovement.enabled = false;
            }
        }

        // Normalises the name to the pool key. An object handed out under a rewritten name such as
        // COIN or CheckPoint_true lands in the pool for that rewritten name.
        gameObject.name = BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.GetDecorateName(gameObject.name);
        // Deactivated and parented under sleepObject before the lookup, so even an object
        // destroyed below is hidden first.
        this.disableOldGameObject(gameObject);

        IList<ICollection<GameObject>> pool = null;

        pools.TryGetValue(gameObject.name, out pool);

        if (pool != null)
        {
            HashSet<GameObject> usedPool = (HashSet<GameObject>) pool[0];
            HashSet<GameObject> unUsedPool = (HashSet<GameObject>) pool[1];

            // Removing is harmless for objects that were never in the in-use set, such as
            // preloaded or copied ones, and Add ignores an object already idle, so returning twice
            // leaves a single entry.
            usedPool.Remove(gameObject);
            // The strategy may rename the object while it is idle; the next hand-out renames it to
            // the requested name.
            myObjectDecorateStrategy.SetDecorateObjectName(gameObject);
            unUsedPool.Add(gameObject);
        }
        else
        {
            // With no entry for this key the object is not pooled but destroyed, e.g. after
            // RemovePool or for a name that was never requested.
            DestroyObject(gameObject);
        }
    }


    //just disable one obj, able to recaill the object by return a still ist object
    public virtual void DisableGameObject(GameObject obj)
    {
        // Hides the object the way a return would but leaves both sets unchanged, so it still
        // counts as in use; a later returnObjectToPool files it as idle.
        this.disableOldGameObject(obj);
    }

    /// <summary>
    /// Overridable; every path that pools or hides an object goes through here. Setting
    /// Transform.parent keeps the world position.
    /// </summary>
    protected virtual void disableOldGameObject(GameObject obj)
    {
        obj.transform.parent = sleepObject.transform;
        obj.SetActive(false);
    }

    /// <summary>
    /// Detaches to the scene root and activates; used on every hand-out of reused, newly loaded and
    /// copied objects.
    /// </summary>
    protected virtual void enableOldGameObject(GameObject obj)
    {
        obj.transform.parent = null;
        obj.SetActive(true);
    }

    //remvoe a pool
    public void RemovePool(string objectName)
    {
        // Looks the entry up by the decorated name, the same key the getters use.
        string name = BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.GetDecorateName(objectName);

        IList<ICollection<GameObject>> pool = null;

        if (pools.TryGetValue(name, out pool))
        {
            // Objects in both the in-use and idle sets are destroyed, so objects callers still
            // hold become destroyed too. Destroy takes effect at the end of the frame, so calling
            // it while iterating does not change the set.
            for (int i = 0; i < pool.Count; i++)
            {
                foreach (GameObject obj in (HashSet<GameObject>) pool[i])
                {
                    DestroyObject(obj);
                }
            }

            // Afterwards, returning any of these objects finds no entry and destroys it, and a
            // later request creates a fresh, empty entry.
            pools.Remove(name);
        }
    }


    /// <summary>
    /// Thin wrapper around Object.Destroy, which removes the object at the end of the current
    /// frame.
    /// </summary>
    public void DestroyObject(GameObject obj)
    {
        UnityEngine.Object.Destroy(obj);
    }

    //all Wearpons
    public IEnumerator PreloadAllZuoLuoInstantiate(int preCount)
    {
        // Loads every prefab in the folder derived from the first weapon entry's PartPrefabPath
        // and creates preCount idle instances of each. For example, 3 prefabs with preCount 2 give
        // 6 idle objects across 3 pools. A null list ends the coroutine at once, and the list
        // needs at least one entry because index 0 is read.
        List<ZuoLuoData> LuJin = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService()
            .GetZuoLuoDatas();
        if (LuJin != null)
        {
            bool loadFinish = false;
            ResourceManager.LoadAllAsset<GameObject>(ObjectPoolAssetManager.GetLuJin(LuJin[0].PartPrefabPath),
                (objs) =>
                {
                    for (int i = 0; i < objs.Length; i++)
                    {
                        for (int a = 0; a < preCount; a++)
                        {
                            // Keys use the Weapon/ prefix plus the prefab name, so a later request
                            // for the same name finds these instances.
                            string name = "Weapon/" + objs[i].name;
                            GameObject gameobject = GameObject.Instantiate(objs[i]);
                            string decoName = BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon
                                .GetDecorateName(name);

                            //3D optimize
                            gameobject = myObjectDecorateStrategy.DecorateObject(gameobject, name, 0);
                            if (!gameobject.name.StartsWith("LM_") && !gameobject.name.StartsWith("f_SD_"))
                            {
                                gameobject.name = name;
                            }


                            //first time use the pool,
                            IList<ICollection<GameObject>> pool = null;
                            pools.TryGetValue(decoName, out pool);
                            // The entry must exist before returnObjectToPool runs, because that
                            // method destroys objects whose key has no entry.
                            if (pool == null)
                            {
                                pool = new List<ICollection<GameObject>>(2);
                                pool.Add(new HashSet<GameObject>());
                                pool.Add(new HashSet<GameObject>());
                                pools[decoName] = pool;
                            }


                            // Filed into the idle set under the sleep parent, ready for the first
                            // request.
                            returnObjectToPool(gameobject);
                        }
                    }

                    loadFinish = true;
                });

            // Keeps the coroutine open until LoadAllAsset's callback has set the flag, whether
            // that happens immediately or on a later frame.
            yield return new WaitUntil(() => loadFinish);
        }
    }

    //all shanzhi
    public IEnumerator PreloadAllShanZhiInstantiate(int preCount)
    {
        //shanZhi
        List<IPartData> ShanZhiFaXing = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
            .GetZBPartDatasByPartType(ZBPartType.FaXing);
        // Same procedure for parts of type FaXing, keyed as InGameCharacters/ plus the prefab
        // name, with the folder taken from the first part's PartPrefabPath. A null list skips it,
        // and the list must not be empty.
        if (ShanZhiFaXing != null)
        {
            bool loadFinish = false;
            ResourceManager.LoadAllAsset<GameObject>(ObjectPoolAssetManager.GetLuJin((ShanZhiFaXing)[0].PartPrefabPath),
                (objs) =>
                {
                    for (int i = 0; i < objs.Length; i++)
                    {
                        for (int a = 0; a < preCount; a++)
                        {
                            // The key prefix differs from the weapon preload, so these prefabs go
                            // into separate pools.
                            string name = "InGameCharacters/" + objs[i].name;
                            GameObject gameobject = GameObject.Instantiate(objs[i]);
                            string decoName = BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon
                                .GetDecorateName(name);

                            //3D optimize
                            gameobject = myObjectDecorateStrategy.DecorateObject(gameobject, name, 0);
                            if (!gameobject.name.StartsWith("LM_") && !gameobject.name.StartsWith("f_SD_"))
                            {
                                gameobject.name = name;
                            }


                            //first time use the pool,
                            IList<ICollection<GameObject>> pool = null;
                            pools.TryGetValue(decoName, out pool);
                            // The pool is ensured per instance, so the first of the preCount
                            // iterations creates it and the rest reuse it.
                            if (pool == null)
                            {
                                pool = new List<ICollection<GameObject>>(2);
                                pool.Add(new HashSet<GameObject>());
                                pool.Add(new HashSet<GameObject>());
                                pools[decoName] = pool;
                            }

                            returnObjectToPool(gameobject);
                        }
                    }

                    loadFinish = true;
                });

            // Completes only after every instance of every prefab has been filed as idle.
            yield return new WaitUntil(() => loadFinish);
        }
    }

    //all user icons
    public IEnumerator PreloadAllUserIconInstantiate(int preCount)
    {
        // Same procedure for user icons, keyed as UserIcon/ plus the prefab name, with the folder
        // taken from the first entry's PrePath.
        var temp = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetAllUserIconList();
        if (temp != null)
        {
            bool loadFinish = false;
            ResourceManager.LoadAllAsset<GameObject>(ObjectPoolAssetManager.GetLuJin((temp)[0].PrePath),
                (objs) =>
                {
                    for (int i = 0; i < objs.Length; i++)
                    {
                        for (int a = 0; a < preCount; a++)
                        {
                            string name = "UserIcon/" + objs[i].name;
                            GameObject gameobject = GameObject.Instantiate(objs[i]);
                            string decoName = BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon
                                .GetDecorateName(name);

                            //3D optimize
                            gameobject = myObjectDecorateStrategy.DecorateObject(gameobject, name, 0);
                            if (!gameobject.name.StartsWith("LM_") && !gameobject.name.StartsWith("f_SD_"))
                            {
                                gameobject.name = name;
                            }


                            //first time use the pool,
                            IList<ICollection<GameObject>> pool = null;
                            // Entry lookup and creation repeat for every instance; after the first
                            // they only find the existing entry.
                            pools.TryGetValue(decoName, out pool);
                            if (pool == null)
                            {
                                pool = new List<ICollection<GameObject>>(2);
                                pool.Add(new HashSet<GameObject>());
                                pool.Add(new HashSet<GameObject>());
                                pools[decoName] = pool;
                            }

                            returnObjectToPool(gameobject);
                        }
                    }

                    loadFinish = true;
                });

            // Completion waits on the load callback, as in the other preload coroutines.
            yield return new WaitUntil(() => loadFinish);
        }
    }
    
    /// <summary>
    /// Loads the asset once and creates Count idle instances. CallBack runs after each instance, so
    /// Count 3 calls it three times and Count 0 never calls it.
    /// </summary>
    public void PreLoadInstantiate(string objectName, int Count, Action CallBack)
    {
        string name = BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.GetDecorateName(objectName);
        // The load uses the raw objectName, while the pool is keyed by its decorated form computed
        // above.
        BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.IniteZiYuanLuJin(objectName, (gameobject) =>
        {
            for (var i = 0; i < Count; i++)
            {

                GameObject obj = GameObject.Instantiate(gameobject);


                string objName = objectName;

                //3D optimize
                obj = myObjectDecorateStrategy.DecorateObject(obj, objName, 0);
                if (!obj.name.StartsWith("LM_") && !obj.name.StartsWith("f_SD_"))
                {
                    // The requested name is kept on the object so returnObjectToPool can derive
                    // the same key from it.
                    obj.name = objName;
                }


                //first time use the pool,
                IList<ICollection<GameObject>> pool = null;
                pools.TryGetValue(name, out pool);
                if (pool == null)
                {
                    pool = new List<ICollection<GameObject>>(2);
                    pool.Add(new HashSet<GameObject>());
                    pool.Add(new HashSet<GameObject>());
                    pools[name] = pool;
                }

                // Each instance goes straight to the idle set without ever being in use.
                returnObjectToPool(obj);

                CallBack?.Invoke();
            }
        },needCache);
    }
    
    /// <summary>
    /// Registers an existing object as idle under the key derived from objectName, decorating and
    /// renaming it first; returnObjectToPool then deactivates and reparents it.
    /// </summary>
    public void AddNewPool(string objectName, GameObject newObject)
    {
        string name = BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.GetDecorateName(objectName);
        string objName = objectName;

        //3D optimize
        newObject = myObjectDecorateStrategy.DecorateObject(newObject, objName, 0);
        if (!newObject.name.StartsWith("LM_") && !newObject.name.StartsWith("f_SD_"))
        {
            newObject.name = objName;
        }


        //first time use the pool,
        IList<ICollection<GameObject>> pool = null;
        pools.TryGetValue(name, out pool);
        if (pool == null)
        {
            pool = new List<ICollection<GameObject>>(2);
            pool.Add(new HashSet<GameObject>());
            pool.Add(new HashSet<GameObject>());
            pools[name] = pool;
        }

        // Decoration may return a different object, and that returned object is the one pooled.
        returnObjectToPool(newObject);
    }
    
    

    /// <summary>
    /// Callback form of the Task overload below; CallBack runs after that task finishes. As an
    /// async void method it returns to its caller before the load completes.
    /// </summary>
    public async void PreloadInRuntime(string objectName, int Count,Action CallBack)
    {
        await PreloadInRuntime(objectName,Count);
        CallBack?.Invoke();
    }
    
    /// <summary>
    /// Preloads only when no entry exists for the key. The first call creates the entry, loads the
    /// asset and adds Count idle instances; later calls add nothing, even with a larger Count,
    /// because the entry already exists.
    /// </summary>
    public async Task PreloadInRuntime(string objectName,int Count)
    {
        string name = BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.GetDecorateName(objectName);


        //first time use the pool,
        IList<ICollection<GameObject>> pool = null;
        pools.TryGetValue(name, out pool);
        if (pool == null)
        {
            pool = new List<ICollection<GameObject>>(2);
            pool.Add(new HashSet<GameObject>());
            pool.Add(new HashSet<GameObject>());
            // The entry is stored before the await, so a second call made while this one is
            // loading sees it and returns at once without waiting for these instances.
            pools[name] = pool;

            GameObject gameobject =
                await BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.IniteZiYuanLuJin(objectName,needCache);
        
            for (var i = 0; i < Count; i++)
            {
                GameObject obj = GameObject.Instantiate(gameobject);
                string objName = objectName;

                //3D optimize
                obj = myObjectDecorateStrategy.DecorateObject(obj, objName, 0);
                if (!obj.name.StartsWith("LM_") && !obj.name.StartsWith("f_SD_"))
                {
                    obj.name = objName;
                }


               
                // Filed into the idle set created above.
                returnObjectToPool(obj);
            }
        }
        
    }

    /// <summary>
    /// Index-tagged variant fixed to int; the index is passed back unchanged so callers can match
    /// asynchronous results to requests.
    /// </summary>
    public void GetObjectFromPoolMutplie(string objectName, Action<GameObject,int> CallBack,int index, Transform bornTransform = null,
        Transform localTransform = null, bool isChange = true, bool isNeedIniteNew = false)
    {
        GetObjectFromPool<int>(objectName,CallBack,index, bornTransform,localTransform,isChange,isNeedIniteNew);
    }
    
    /// <summary>
    /// Same name rules and pool steps as the callback GetObjectFromPool, but every callback,
    /// including null results, also receives index. For a load, the index and callback travel in
    /// MutileObjectPoolIniteCallBackData while its inner callBack is left null.
    /// </summary>
    public void GetObjectFromPool<T>(string objectName, Action<GameObject,T> CallBack,T index, Transform bornTransform = null,
        Transform localTransform = null, bool isChange = true, bool isNeedIniteNew = false)where T:struct
    {
        IniteInGame();
        if (objectName.StartsWith("E_N_N30_n2") ||
            objectName.StartsWith("E_N_N20_n2") ||
            objectName.StartsWith("E_N_N10_n2") ||
            objectName.StartsWith("E_N_N00_n2"))
        {
            // Rejections report the index too, so each request gets exactly one callback.
            CallBack?.Invoke(null,index);
            return;
        }

        if (objectName.StartsWith("E_N_N30_n1") ||
            objectName.StartsWith("E_N_N20_n1") ||
            objectName.StartsWith("E_N_N10_n1") ||
            objectName.StartsWith("E_N_N00_n1"))
        {
            if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
            {
                CallBack?.Invoke(null,index);
                return;
            }
        }

        if (objectName.StartsWith("E_N_T") &&
            curPlayer.ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel() < 2 &&
            CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
        {
            CallBack?.Invoke(null,index);
            return;
        }

        if (objectName.StartsWith("E_N_G") &&
            curPlayer.ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel() < 3 &&
            CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
        {
            // Same G-to-N rewrite for EASYTTRAVEL below difficulty 3.
            objectName = objectName.Replace("G", "N");
        }

        //Energy becomes COIN while the guide is not complete and in some modes
        if (objectName.StartsWith("Energy"))
        {
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
            {
                objectName = "COIN";
            }
            
            if (CurPlayMode==GAMEPLAYMODE.EASYTTRAVEL && JinxServiceFactory.isNoFeverEasyMode)
            {
                objectName = "COIN";
            }

            if (CurPlayMode==GAMEPLAYMODE.JINBI_EVENT)
            {
                objectName = "COIN";
            }
        }

        if (CurPlayMode == GAMEPLAYMODE.DARK || CurPlayMode == GAMEPLAYMODE.GOLDCITY)
        {
            //CoinBomb
            if (objectName.StartsWith("Energy"))
            {
                // DARK and GOLDCITY turn any remaining Energy into COIN.
                objectName = "COIN";
            }

            if (objectName.StartsWith("CheckPoint"))
            {
                List<String> LevelName;
                if (CurPlayMode == GAMEPLAYMODE.GOLDCITY)
                {
                    LevelName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurGoldCityJinxLevelModeData().LevelName;
                }
                else if (CurPlayMode == GAMEPLAYMODE.DARK)
                {
                    LevelName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurJinxLevelModeData().LevelName;
                }
                else
                {
                    LevelName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurJinxLevelModeData().LevelName;
                }


                if (CurPlayMode == GAMEPLAYMODE.DARK)
                {
                    // The true variant is chosen once the sub-level number reaches Count - 1.
                    if (LevelName.Count - 1 <= curPlayer.ingamedatamanager.CurSmallLevelModeNumb)
                    {
                        objectName = "CheckPoint_true";
                    }
                    else
                    {
                        objectName = "CheckPoint_false";
                    }
                }
                else if (CurPlayMode == GAMEPLAYMODE.GOLDCITY)
                {
                    if (LevelName.Count - 1 <= curPlayer.ingamedatamanager.CurSmallLevelModeNumb)
                    {
                        objectName = "CheckPoint_GoldCityTrue";
                    }
                    else
                    {
                        objectName = "CheckPoint_GoldCityFalse";
                    }
                }
            }

            if (objectName.Equals("knief") || objectName.Equals("shield") || objectName.Equals("doubleEnergy") ||
                objectName.Equals("inGameTool"))
            {
                CallBack?.Invoke(null,index);
                return;
            }

            //Boss enable defferent icon
            if (objectName.StartsWith("IO_SlD_w3_h1_QUASAVIK"))
            {
                if (iSBossLevel==true)
                {
                    objectName = "IO_SlD_QUASAVIK_XP_Dark";
                }
            }
        }
        else //RouGe CHUNJIE
        {
           
            if (CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST || CurPlayMode ==GAMEPLAYMODE.RouGe)
            {
                if (objectName.Equals("doubleEnergy") ||
                    objectName.Equals("inGameTool") ||
                    objectName.StartsWith("E_N_T"))
                {
                    CallBack?.Invoke(null,index);
                    return;
                }

                switch (CurBattleModel)
                {
                    case GameBattleMode.BaZi:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName = curPlayer.ingamedatamanager.mDaBaInGameConfig.GetHuoBiGamePerfebLuJin();
                        }

                        if (objectName.StartsWith("E_N_N") && isChange)
                        {
                            // Keeps the enemy on rolls 25 through 75; any other roll switches to
                            // BaseE_N_C.
                            var randomNumb = UnityEngine.Random.Range(0, 100);
                            if (randomNumb >= 25 && randomNumb <= 75)
                            {
                            }
                            else
                            {
                                objectName = "BaseE_N_C";
                            }
                        }

                        break;
                    case GameBattleMode.WenHaoXiangZi:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName =
                                curPlayer.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                    case GameBattleMode.BuLang:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName = curPlayer.ingamedatamanager.mBuLangInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                    case GameBattleMode.GoodBadBuLang:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName =
                                curPlayer.ingamedatamanager.mGoodBadBuLangInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                    case GameBattleMode.WuSuoPu:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName = curPlayer.ingamedatamanager.mWuSuoPuInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                }
            }
            else if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL ||CurPlayMode ==GAMEPLAYMODE.JINBI_EVENT)
            {
                if (objectName.Equals("doubleEnergy") ||
                    objectName.Equals("inGameTool"))
                {
                    CallBack?.Invoke(null,index);
                    return;
                }
                
                //EasyTravel doesn't show doubleEnergy, shield becomes knief
                if (objectName.Equals("shield"))
                {
                    objectName = "knief";
                }
            }
            else
            {
                //otherwise, shield may become knief or doubleEnergy at random
                if (objectName.Equals("shield"))
                {
                    // Rolls 1 and 2 replace shield; 0 keeps it.
                    switch (UnityEngine.Random.Range(0, 3))
                    {
                        case 1:
                            objectName = "knief";
                            break;
                        case 2:
                            objectName = "doubleEnergy";
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        //return object in the pool(any gameObject per frame will return this function to retrive the pool_name)
        IList<ICollection<GameObject>> pool = null;
        // Pool key used for the lookup and for any new entry.
        string name = ObjectPoolAssetManager.ShareSingleTon.GetDecorateName(objectName);
        pools.TryGetValue(name, out pool);


        //3D optimize
        float bornZ = 0;
        if (bornTransform == null)
        {
            bornZ = 0;
        }
        else
        {
            bornZ = bornTransform.position.z;
        }


        //first time use the pool,
        if (pool == null)
        {
            pool = new List<ICollection<GameObject>>(2);
            pool.Add(new HashSet<GameObject>());
            pool.Add(new HashSet<GameObject>());
            pools[name] = pool;
        }

        HashSet<GameObject> usedPool = (HashSet<GameObject>) pool[0];
        HashSet<GameObject> unUsedPool = (HashSet<GameObject>) pool[1];


        //use object in the unused pool as prority
        if (unUsedPool.Count > 0)
        {
            // Takes the first idle object the set enumerates, as in GetObjectFromPool.
            using (IEnumerator<GameObject> iter = unUsedPool.GetEnumerator())
            {
                iter.MoveNext();
                GameObject obj = iter.Current;
                enableOldGameObject(obj);
                unUsedPool.Remove(obj);
                usedPool.Add(obj);


                //3D optimize
                obj = myObjectDecorateStrategy.DecorateObject(obj, objectName, bornZ);

                obj.transform.position = new Vector3(-9999, -9999, -9999);
                obj.name = objectName;


                // For a reused object the callback runs before this method returns.
                CallBack?.Invoke(obj,index);
            }
        }
        else //othewise, read objects from asset, register them in the pool and retun them in a call back
        {
            // Both the inner data and the index travel with the load request, so the callback can
            // report the right index however late it runs.
            MutileObjectPoolIniteCallBackData<T> tmep = new MutileObjectPoolIniteCallBackData<T>()
            {
                callBackData = new ObjectPoolIniteCallBackData
                {
                    objName = objectName,
                    bornZ = bornZ,
                    callBack = null, //spical for index way
                    usedPool = usedPool
                },

                index = index,
                MutileCallBack = CallBack,
            };

            BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.IniteZiYuanLuJin<MutileObjectPoolIniteCallBackData<T>>(objectName, tmep,
                (gameobject, callBackData) =>
                {

                    GameObject obj = GameObject.Instantiate(gameobject);

                    string objName = callBackData.callBackData.objName;
                    if (BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.GetDecorateName(objName)
                        .StartsWith("LVL"))
                    {
                        RoadMainTexture.Get(obj);
                    }


                    //3D optimize
                    obj = myObjectDecorateStrategy.DecorateObject(obj, objName, callBackData.callBackData.bornZ);
                    if (!obj.name.StartsWith("LM_") && !obj.name.StartsWith("f_SD_"))
                    {
                        obj.name = objName;
                    }
                    
                    enableOldGameObject(obj);
                    // Recorded in the in-use set captured before the load.
                    callBackData.callBackData.usedPool.Add(obj);
                    obj.transform.position = new Vector3(-9999, -9999, -9999);
                    // tmep and callBackData refer to the same object, so the index read here is
                    // the one passed in.
                    tmep.MutileCallBack?.Invoke(obj, tmep.index);
                },needCache);
        }
    }

    
//if isChange is true, then the object will be change while enemies with E_N_N
    public async Task<GameObject> GetWeaponFromPool(string objectName, bool isList = false,
        bool isShareMater = false,
        Transform bornTransform = null, Transform localTransform = null, bool isChange = true)
    {
        // Resolves the object through the Task overload of GetObjectFromPool, so the shader setup
        // below runs only after any asset load has finished.
        GameObject gameobject = await  GetObjectFromPool(objectName, bornTransform, localTransform, isChange, !isShareMater);
        
        // Without shared materials, the same ZuoLuoShaderDataManager setup as in the callback
        // GetWeaponFromPool is applied after the await.
        if (!isShareMater)
        {
            if (gameobject.GetComponent<ZuoLuoShaderDataManager>() == null)
            {
                gameobject.AddComponent<ZuoLuoShaderDataManager>();
            }
            
            gameobject.GetComponent<ZuoLuoShaderDataManager>().IniteData(isList);
            
        }
        
        return gameobject;
        
        
        
        
    }

    /// <summary>
    /// OverloadResolutionPriority(1) ranks this overload above the callback overload's default of
    /// 0. That matters because a literal null second argument converts to both
    /// Action&lt;GameObject&gt; and Transform.
    /// </summary>
    [System.Runtime.CompilerServices.OverloadResolutionPriority(1)] // GetObjectFromPool(name, null, ...) 的调用方都 await 这个
    public async Task<GameObject> GetObjectFromPool(string objectName, Transform bornTransform = null,
        Transform localTransform = null, bool isChange = true, bool isNeedIniteNew = false)
    {
        // Returns null wherever the callback versions would invoke the callback with null; all
        // renames follow the same rules.
        IniteInGame();
        if (objectName.StartsWith("E_N_N30_n2") ||
            objectName.StartsWith("E_N_N20_n2") ||
            objectName.StartsWith("E_N_N10_n2") ||
            objectName.StartsWith("E_N_N00_n2"))
        {

            // Rejected n2 names complete the task with null.
            return null;
        }

        if (objectName.StartsWith("E_N_N30_n1") ||
            objectName.StartsWith("E_N_N20_n1") ||
            objectName.StartsWith("E_N_N10_n1") ||
            objectName.StartsWith("E_N_N00_n1"))
        {
            if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
            {
            
                return null;
            }
        }

        if (objectName.StartsWith("E_N_T") &&
            curPlayer.ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel() < 2 &&
            CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
        {
        
            return null;
        }

        if (objectName.StartsWith("E_N_G") &&
            curPlayer.ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel() < 3 &&
            CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
        {
            // Same G-to-N rewrite as the other getters.
            objectName = objectName.Replace("G", "N");
        }

        //Energy becomes COIN while the guide is not complete and in some modes
        if (objectName.StartsWith("Energy"))
        {
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
            {
                objectName = "COIN";
            }

            if (CurPlayMode==GAMEPLAYMODE.EASYTTRAVEL && JinxServiceFactory.isNoFeverEasyMode)
            {
                objectName = "COIN";
            }

            if (CurPlayMode==GAMEPLAYMODE.JINBI_EVENT)
            {
                objectName = "COIN";
            }
        }

        // DARK and GOLDCITY rules, identical to the callback getter.
        if (CurPlayMode == GAMEPLAYMODE.DARK || CurPlayMode == GAMEPLAYMODE.GOLDCITY)
        {
            //CoinBomb
            if (objectName.StartsWith("Energy"))
            {
                objectName = "COIN";
            }

            if (objectName.StartsWith("CheckPoint"))
            {
                List<String> LevelName;
                if (CurPlayMode == GAMEPLAYMODE.GOLDCITY)
                {
                    LevelName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurGoldCityJinxLevelModeData().LevelName;
                }
                else if (CurPlayMode == GAMEPLAYMODE.DARK)
                {
                    LevelName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurJinxLevelModeData().LevelName;
                }
                else
                {
                    LevelName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetCurJinxLevelModeData().LevelName;
                }


                if (CurPlayMode == GAMEPLAYMODE.DARK)
                {
                    // Same last-sub-level comparison: Count - 1 against CurSmallLevelModeNumb.
                    if (LevelName.Count - 1 <= curPlayer.ingamedatamanager.CurSmallLevelModeNumb)
                    {
                        objectName = "CheckPoint_true";
                    }
                    else
                    {
                        objectName = "CheckPoint_false";
                    }
                }
                else if (CurPlayMode == GAMEPLAYMODE.GOLDCITY)
                {
                    if (LevelName.Count - 1 <= curPlayer.ingamedatamanager.CurSmallLevelModeNumb)
                    {
                        objectName = "CheckPoint_GoldCityTrue";
                    }
                    else
                    {
                        objectName = "CheckPoint_GoldCityFalse";
                    }
                }
            }

            if (objectName.Equals("knief") || objectName.Equals("shield") || objectName.Equals("doubleEnergy") ||
                objectName.Equals("inGameTool"))
            {
          
                return null;
            }

            //Boss enable defferent icon
            if (objectName.StartsWith("IO_SlD_w3_h1_QUASAVIK"))
            {
                if (iSBossLevel==true)
                {
                    objectName = "IO_SlD_QUASAVIK_XP_Dark";
                }
            }
        }
        else //RouGe CHUNJIE
        {
           
            if (CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST ||CurPlayMode ==GAMEPLAYMODE.RouGe)
            {
                if (objectName.Equals("doubleEnergy") ||
                    objectName.Equals("inGameTool") ||
                    objectName.StartsWith("E_N_T"))
                {
                
                    return null;
                }

                switch (CurBattleModel)
                {
                    case GameBattleMode.BaZi:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName = curPlayer.ingamedatamanager.mDaBaInGameConfig.GetHuoBiGamePerfebLuJin();
                        }

                        if (objectName.StartsWith("E_N_N") && isChange)
                        {
                            // Same 51-in-100 chance of keeping an E_N_N enemy.
                            var randomNumb = UnityEngine.Random.Range(0, 100);
                            if (randomNumb >= 25 && randomNumb <= 75)
                            {
                            }
                            else
                            {
                                objectName = "BaseE_N_C";
                            }
                        }

                        break;
                    case GameBattleMode.WenHaoXiangZi:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName =
                                curPlayer.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                    case GameBattleMode.BuLang:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName = curPlayer.ingamedatamanager.mBuLangInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                    case GameBattleMode.GoodBadBuLang:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName =
                                curPlayer.ingamedatamanager.mGoodBadBuLangInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                    case GameBattleMode.WuSuoPu:
                        if (objectName.StartsWith("Energy"))
                        {
                            objectName = curPlayer.ingamedatamanager.mWuSuoPuInGameConfig.GetHuoBiGamePerfebLuJin();
                        }


                        break;
                }
            }
            else if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL||CurPlayMode ==GAMEPLAYMODE.JINBI_EVENT)
            {
                if (objectName.Equals("doubleEnergy") ||
                    objectName.Equals("inGameTool"))
                {
                
                    return null;
                }
                
                //EasyTravel doesn't show doubleEnergy, shield becomes knief
                if (objectName.Equals("shield"))
                {
                    objectName = "knief";
                }
            }
            else
            {
                //otherwise, shield may become knief or doubleEnergy at random
                if (objectName.Equals("shield"))
                {
                    switch (UnityEngine.Random.Range(0, 3))
                    {
                        case 1:
                            objectName = "knief";
                            break;
                        case 2:
                            objectName = "doubleEnergy";
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        //return object in the pool(any gameObject per frame will return this function to retrive the pool_name)
        IList<ICollection<GameObject>> pool = null;
        // The key is computed from the final, rewritten name.
        string name = ObjectPoolAssetManager.ShareSingleTon.GetDecorateName(objectName);
        pools.TryGetValue(name, out pool);


        //3D optimize
        float bornZ = 0;
        if (bornTransform == null)
        {
            bornZ = 0;
        }
        else
        {
            bornZ = bornTransform.position.z;
        }


        //first time use the pool,
        if (pool == null)
        {
            pool = new List<ICollection<GameObject>>(2);
            pool.Add(new HashSet<GameObject>());
            pool.Add(new HashSet<GameObject>());
            pools[name] = pool;
        }

        HashSet<GameObject> usedPool = (HashSet<GameObject>) pool[0];
        HashSet<GameObject> unUsedPool = (HashSet<GameObject>) pool[1];


        //use object in the unused pool as prority

        //use loop to skip destroyed objects in the unused pool
        if (unUsedPool.Count > 0)
        {
            // Unity's == null is also true for destroyed objects, so the loop skips entries
            // destroyed while idle, for example along with a destroyed sleep parent, and takes the
            // first live one.
            using (IEnumerator<GameObject> iter = unUsedPool.GetEnumerator())
            {
                GameObject obj = null;
                do
                {
                    if (!iter.MoveNext())
                    {
                        break;
                    }
                    
                    obj = iter.Current;
                   
                } while (obj==null);

                // If every idle entry was destroyed, obj stays null and execution falls through to
                // loading a new object; the destroyed entries remain in the idle set.
                if (obj != null)
                {
                    
                    enableOldGameObject(obj);
                    unUsedPool.Remove(obj);
                    usedPool.Add(obj);
                
                
                    //3D optimize
                    obj = myObjectDecorateStrategy.DecorateObject(obj, objectName, bornZ);

                    obj.transform.position = new Vector3(-9999, -9999, -9999);
                    obj.name = objectName;

                
                    // A reused object is returned without any await, so the task is already
                    // complete.
                    return obj;
                }
                
            }
        }
        
        
        //othewise, read objects from asset, register them in the pool and retun them
       var gamboobj=  GameObject.Instantiate( await BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.IniteZiYuanLuJin(name,needCache));

      // Reached only when no live idle object was found; the load above is awaited by pool key and
      // instantiated at once.
      string objName = objectName;
      
      // Same creation steps as the callback path follow: the LVL texture hook, decoration, the
      // LM_/f_SD_ name rule, activation, in-use registration and off-screen placement.
      if (BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon
          .GetDecorateName(objName)
          .StartsWith("LVL"))
      {
          RoadMainTexture.Get(gamboobj);
      }

      gamboobj = myObjectDecorateStrategy.DecorateObject(gamboobj, objName, bornZ);
      if (!gamboobj.name.StartsWith("LM_") && !gamboobj.name.StartsWith("f_SD_"))
      {
          gamboobj.name = objName;
      }


      enableOldGameObject(gamboobj);
      // Recorded as in use, so a later returnObjectToPool moves it to the idle set.
      usedPool.Add(gamboobj);
      gamboobj.transform.position = new Vector3(-9999, -9999, -9999);

      // Unlike the reuse path, a newly loaded LM_ or f_SD_ object keeps the name it got from
      // decoration.
      return gamboobj;

    }
}
