/*
 * Keeps one scene-theme index and turns it into the background, road, obstacle and monster
 * textures, colours, post-effect index and particle colour that other components receive through
 * the notification center. PreIniteTexture loads every themed texture asynchronously into
 * name-keyed dictionaries, and it must finish before any theme change, because the cur* texture
 * properties read those dictionaries directly. A theme change comes from IntIndex, from the
 * scene-begin notifications registered in Call4Init, or from the GM variant. Each of these sets
 * m_curIndex, broadcasts through SendMessage4Change, and then copies the index into m_preIndex.
 * The getters cache their last result and compute a new one only while m_curIndex differs from
 * m_preIndex. Camera and filter changes are separate one-shot broadcasts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class MgrSceneColor : ViewBase
{
	/// <summary>
	/// Cached singleton that the instance getter fills lazily.
	/// </summary>
	private static MgrSceneColor _instance;

	/// <summary>
	/// When m_curIndex equals one of these values, every theme getter returns the dark or gold
	/// entries instead of a table lookup by index modulo length.
	/// </summary>
	private static int DarkBossLevelIndex = 901;
	private static int GoldCityBossLevelIndex = 801;

	private string DarkModlBossBgNames = "dark";
	private string GoldCityModlBossBgNames = "gold";
	/// <summary>
	/// Key names for the background-side dictionaries. The background getters pick entry m_curIndex
	/// % 12, so an index of 14 gives "lv".
	/// </summary>
	private string[] BgNames = new string[] {"hong", "senlin", "lv", "feidu", "baozang", "tongqu", "weilai", "yongchi", "chuyin", "bai", "dianyin", "hei"};

	/// <summary>
	/// HuanYuanCamera posts these values. Unity serializes public fields, so the inspector can
	/// override these defaults.
	/// </summary>
	public Vector3 OrigPos = new Vector3(0, -0.06f, 0.41f);
	public Vector3 OrigRot = new Vector3(0, 0, 0);

	/// <summary>
	/// CameraPos and CameraRot are parallel: ChangeCamra reads both at the same index, so they must
	/// stay the same length.
	/// </summary>
	private static Vector3[] CameraPos = new[]
	{
		new Vector3(0, -0.68f, 9.27f), new Vector3(0, -2f, 1.17f), new Vector3(0, 7f, -1.66f),
		new Vector3(0, -1.64f, 4.75f)
	};

	private static Vector3[] CameraRot = new[]
	{
		new Vector3(-11.22f, 0, 0), new Vector3(-11.22f, 0, 0), new Vector3(20, 0, 0), new Vector3(-14f, 0, 0)
	};

	/// <summary>
	/// The filter choices for ChangeLvJingType. ChangeLvJingType sends an entry's enum name as a
	/// string.
	/// </summary>
	private static LvJingType[] CurLvJingType = new LvJingType[]
	{
		LvJingType.Pixelate, LvJingType.GaussianBlur, LvJingType.AnalogTV, LvJingType.Negative
	};


	private Color DarkModlBossbgColors = new Color32(1, 1, 1, 255);
	private Color GoldCityModlBossbgColors = new Color32(248, 230, 214, 255);

	private Color32 DarkMonsterRim = new Color32(128, 128, 128, 128);
	private Color32 GoldMonsterRim = new Color32(195, 172, 91, 255);

	/// <summary>
	/// Parallel to BgNames. All the per-theme tables have twelve entries, so one index picks
	/// matching entries from each; changing one length breaks that pairing.
	/// </summary>
	private Color[] bgColors = new Color[]
	{
		new Color32(163, 24, 33, 255),
		new Color32(38, 15, 33, 255),
		new Color32(5, 56, 67, 255),
		new Color32(80, 69, 92, 255),
		new Color32(38, 22, 41, 255),
		new Color32(29, 25, 47, 255),
		new Color32(233, 223, 255, 255),
		new Color32(30, 68, 82, 255),
		new Color32(36, 36, 60, 255),
		new Color32(204, 204, 204, 255),
		new Color32(0, 0, 0, 255),
		new Color32(123, 1, 2, 255)
	};

	private Color DarkModlParticalColor = new Color32(255, 255, 255, 255);
	private Color GoldCityModlParticalColor = new Color32(248, 230, 214, 255);

	private Color[] ParticalColor = new Color[]
	{
		new Color32(118, 104, 56, 255),
		new Color32(121, 255, 0, 255),
		new Color32(12, 112, 116, 255),
		new Color32(111, 84, 90, 255),
		new Color32(255, 115, 60, 255),
		new Color32(204, 80, 184, 255),
		new Color32(168, 85, 142, 255),
		new Color32(89, 145, 152, 255),
		new Color32(70, 255, 197, 255),
		new Color32(255, 255, 255, 255),
		new Color32(0, 115, 255, 255),
		new Color32(255, 0, 0, 255)
	};

	private string DarkModlBossMonsterTXNames = "dark";
	private string GoldCityModlBossMonsterTXNames = "gold";

	/// <summary>
	/// Keys for the monster texture dictionaries. Some names repeat, and each repeated name maps to
	/// a single dictionary entry.
	/// </summary>
	private string[] MonsterTXNames = new string[]
		{"hong", "senlin", "lv", "fugu", "lv", "weilai", "weilai", "yongchi", "chuyin", "dark", "dianyin", "last"};

	private Color[] MonsterRimColors = new Color[]
	{
		new Color32(255, 218, 0, 143),
		new Color32(255, 81, 151, 143),
		new Color32(97, 255, 0, 143),
		new Color32(255, 115, 107, 143),
		new Color32(134, 203, 255, 143),
		new Color32(94, 71, 255, 143),
		new Color32(183, 106, 173, 143),
		new Color32(59, 196, 255, 143),
		new Color32(72, 202, 132, 143),
		new Color32(128, 128, 128, 143),
		new Color32(0, 255, 255, 143),
		new Color32(255, 0, 0, 143)
	};


	/// <summary>
	/// {0} is replaced by a theme name, so "hong" gives "Texture/SceneBg/hong/skybox_hong". Monster
	/// formats use the name only once.
	/// </summary>
	private string fmtTexture_moon = "Texture/SceneBg/{0}/yueliang_{0}";
	private string fmtTexture_skybox = "Texture/SceneBg/{0}/skybox_{0}";
	private string fmtTexture_road = "Texture/SceneBg/{0}/ZD_zh_{0}";
	private string fmtTexture_zhangai = "Texture/SceneBg/{0}/ZD_zh_{0}";
	private string fmtTexture_monsterm12 = "Texture/SceneBg/monster/M_t_{0}";
	private string fmtTexture_monsterm14armor = "Texture/SceneBg/monster/M14_armor_t_{0}";
	private string fmtTexture_monsterm14 = "Texture/SceneBg/monster/M14_t_{0}";
	
	private bool isUserBaoZangFirstBgNames;

	/// <summary>
	/// The current theme index. It can be a table position, a boss value (901 or 801), or a count
	/// that grows past the table length until curMonsterRimColor wraps it.
	/// </summary>
	[NonSerialized]
	public int m_curIndex = 0;

	/// <summary>
	/// Used as a divisor in NotifyChangeSceneBegin. At 1 the theme changes on every scene begin; at
	/// n &gt; 1 it changes only on levels divisible by n.
	/// </summary>
	private int m_eveChangeLimit = 1;
	/// <summary>
	/// Becomes true on the first broadcast. Until then the roadTexture-style getters return null.
	/// </summary>
	private bool m_isChanged = false;
	/// <summary>
	/// The index of the last broadcast, or -1 before any broadcast. The getters compare against it
	/// to decide whether to recompute or return their cached value.
	/// </summary>
	private int m_preIndex = -1;
	private string _curBgName = "";
	/// <summary>
	/// Priority order: test gold city, then dark boss index, then gold boss index, then table
	/// lookup. The table lookup runs only when the index changed since the last broadcast;
	/// otherwise the cached name is returned.
	/// </summary>
	public string curBgName
	{
		get
		{
			if (isTestGoldeCity)
			{
				_curBgName = GoldCityModlBossBgNames;
			}
			else if (m_curIndex == DarkBossLevelIndex)
			{
				_curBgName = DarkModlBossBgNames;
			}
			else if (m_curIndex == GoldCityBossLevelIndex)
			{
				_curBgName = GoldCityModlBossBgNames;
			}
			else if (m_curIndex != this.m_preIndex && !isUserBaoZangFirstBgNames)
			{
				int index = m_curIndex % BgNames.Length;
				_curBgName = BgNames[index];
			}

			return _curBgName;
		}
	}

	private string _curMonsterBgName = "";

	/// <summary>
	/// Same rule as curBgName but indexes MonsterTXNames, so index 3 gives "fugu" here while the
	/// background name is "feidu".
	/// </summary>
	public string curMonsterBgName
	{
		get
		{
			if (isTestGoldeCity)
			{
				_curMonsterBgName = GoldCityModlBossMonsterTXNames;
			}
			else if (m_curIndex == DarkBossLevelIndex)
			{
				_curMonsterBgName = DarkModlBossMonsterTXNames;
			}
			else if (m_curIndex == GoldCityBossLevelIndex)
			{
				_curMonsterBgName = GoldCityModlBossMonsterTXNames;
			}
			else if (m_curIndex != this.m_preIndex && !isUserBaoZangFirstBgNames)
			{
				int index = m_curIndex % MonsterTXNames.Length;
				_curMonsterBgName = MonsterTXNames[index];
			}

			return _curMonsterBgName;
		}
	}

	private Color _curBgColor;

	/// <summary>
	/// Same selection rule as curBgName, applied to the bgColors table.
	/// </summary>
	public Color curBgColor
	{
		get
		{
			if (isTestGoldeCity)
			{
				_curBgColor = GoldCityModlBossbgColors;
			}
			else if (m_curIndex == DarkBossLevelIndex)
			{
				_curBgColor = DarkModlBossbgColors;
			}
			else if (m_curIndex == GoldCityBossLevelIndex)
			{
				_curBgColor = GoldCityModlBossbgColors;
			}
			else if (m_curIndex != this.m_preIndex && !isUserBaoZangFirstBgNames)
			{
				int index = m_curIndex % bgColors.Length;
				_curBgColor = bgColors[index];
			}

			return _curBgColor;
		}
	}

	/// <summary>
	/// Filled asynchronously by the Set*TextureList loaders and keyed by theme name. TryAdd keeps
	/// whichever texture for a key arrives first.
	/// </summary>
	Dictionary<string, Texture> SkyboxTextureList = new Dictionary<string, Texture>();
	Dictionary<string, Texture> RoadTextureList = new Dictionary<string, Texture>();
	Dictionary<string, Texture> zhangaiTextureList = new Dictionary<string, Texture>();
	Dictionary<string, Texture> Monsterm12TextureList = new Dictionary<string, Texture>();
	Dictionary<string, Texture> Monsterm14armorTextureList = new Dictionary<string, Texture>();
	Dictionary<string, Texture> Monsterm14TextureList = new Dictionary<string, Texture>();

	/// <summary>
	/// Looks for an existing component in the scene, then on ViewBase.gobjMgr, and adds one there
	/// if neither exists.
	/// </summary>
	public static MgrSceneColor instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<MgrSceneColor>();
			}

			if (_instance == null)
			{
				_instance = ViewBase.gobjMgr.GetComponent<MgrSceneColor>();
				if (_instance == null)
				{
					_instance = ViewBase.gobjMgr.AddComponent<MgrSceneColor>();
				}
			}

			// Installs road-texture providers once. The lambdas read the static _instance each
			// time they run, so they follow the current instance and return null until a broadcast
			// has happened.
			if (RoadMainTexture.GetRoadTexture == null)
			{
				RoadMainTexture.GetRoadTexture = () => { return _instance.roadTexture; };
			}

			if (RoadMainTextureForInstance.GetRoadTexture == null)
			{
				RoadMainTextureForInstance.GetRoadTexture = () => { return _instance.roadTexture; };
			}

			return _instance;
		}
	}

	private Player curPlay => Player.sharedPlayer();
	private InGameDataManager ingamedatamanager => curPlay.ingamedatamanager;

	private GAMEPLAYMODE CurPlayMode => m_GameStatistics.GetStartGameMode();
	private GameStatisticsService m_GameStatistics => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
	private UnlockFunctionService unlockFunction => JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService();
	private bool guideOccured0 => JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0);

	private bool isTestGoldeCity => JinxServiceFactory.SharedJinxServiceFactory().isTestGoldCity;

	/// <summary>
	/// Resets to theme 0. Setting m_preIndex to -1 first forces every getter to recompute during
	/// the broadcast, even if it had cached values for index 0.
	/// </summary>
	public void IntIndex()
	{
		m_curIndex = 0;
		m_preIndex = -1;
		m_isChanged = true;
		SendMessage4Change();
		m_preIndex = m_curIndex;
	}

	private Color _CurParticleColor;

	/// <summary>
	/// Unlike the other getters, this one ignores isUserBaoZangFirstBgNames and recomputes whenever
	/// the index changed.
	/// </summary>
	public Color CurParticleColor
	{
		get
		{
			if (isTestGoldeCity)
			{
				_CurParticleColor = GoldCityModlParticalColor;
			}
			else if (m_curIndex == DarkBossLevelIndex)
			{
				_CurParticleColor = DarkModlParticalColor;
			}
			else if (m_curIndex == GoldCityBossLevelIndex)
			{
				_CurParticleColor = GoldCityModlParticalColor;
			}
			else if (m_curIndex != this.m_preIndex)
			{
				int index = m_curIndex % ParticalColor.Length;
				_CurParticleColor = ParticalColor[index];
			}

			return _CurParticleColor;
		}
	}

	private Color _curMonsterRimColors;

	/// <summary>
	/// Besides selecting the rim colour, this getter writes m_curIndex % 12 back into m_curIndex.
	/// So an index of 12 becomes 0 ("hong") the first time it is read.
	/// </summary>
	public Color curMonsterRimColor
	{
		get
		{
			if (isTestGoldeCity)
			{
				_curMonsterRimColors = GoldMonsterRim;
			}
			else if (m_curIndex == DarkBossLevelIndex)
			{
				_curMonsterRimColors = DarkMonsterRim;
			}
			else if (m_curIndex == GoldCityBossLevelIndex)
			{
				_curMonsterRimColors = GoldMonsterRim;
			}
			else if (m_curIndex != this.m_preIndex)
			{
				m_curIndex = m_curIndex % MonsterRimColors.Length;
				_curMonsterRimColors = MonsterRimColors[m_curIndex];
			}

			return _curMonsterRimColors;
		}
	}

	/// <summary>
	/// These use the dictionary indexer, which throws KeyNotFoundException if the texture for the
	/// current name has not finished loading.
	/// </summary>
	public Texture curSkyboxTexture => SkyboxTextureList[curBgName];

	public Texture curRoadTexture => RoadTextureList[curBgName];

	public Texture curzhangaiTexture => zhangaiTextureList[curBgName];

	public Texture curMonsterm12Texture => Monsterm12TextureList[curMonsterBgName];

	public Texture curMonsterm14armorTexture
		=> Monsterm14armorTextureList[curMonsterBgName];

	public Texture curMonsterm14Texture => Monsterm14TextureList[curMonsterBgName];


	/// <summary>
	/// Starts the loads for five texture groups. The callback runs once per finished texture, 14
	/// times per group, 70 times in all, which matches MaxCount.
	/// </summary>
	public void PreIniteTexture(Action CallBack)
	{
		SetSkyboxTextureList(CallBack);
		SetRoadTextureList(CallBack);
		SetZhangaiTextureList(CallBack);
		SetMonsterm12TextureList(CallBack);
		SetrMonsterm14TextureList(CallBack);
	}

	/// <summary>
	/// Each group loads its twelve table names plus the dark and gold extras: 5 × (12 + 2) = 70.
	/// </summary>
	public int MaxCount
	{
		get
		{
			int skyboxcount = BgNames.Length + 2;
			int roadcout = BgNames.Length + 2;
			int zhangaicout = BgNames.Length + 2;
			int motsterm12 = MonsterTXNames.Length + 2;
			int montserm14 = MonsterTXNames.Length + 2;
			return skyboxcount + roadcout + zhangaicout + motsterm12 + montserm14;
		}
	}

	/// <summary>
	/// Queues one load per background name plus the dark and gold extras. The return value is the
	/// number of callbacks this group will produce.
	/// </summary>
	private int SetSkyboxTextureList(Action CallBack)
	{
		for (int i = 0; i < BgNames.Length; i++)
		{
			// The loop index is passed as load state instead of being captured. A C# for-loop
			// variable is shared across iterations, so a late callback that captured it would see
			// the final value.
			ResourceManager.LoadTexture<int>(string.Format(fmtTexture_skybox, BgNames[i]),
				(Texture texture, int index) =>
				{
					// A repeated name still invokes the callback, so callback counts stay equal to
					// load counts.
					SkyboxTextureList.TryAdd(BgNames[index], texture);
					CallBack?.Invoke();
				}
				, i);
		}

		ResourceManager.LoadTexture(string.Format(fmtTexture_skybox, DarkModlBossMonsterTXNames), (Texture texture) =>
		{
			SkyboxTextureList.TryAdd(DarkModlBossMonsterTXNames, texture);
			CallBack?.Invoke();
		});

		ResourceManager.LoadTexture(string.Format(fmtTexture_skybox, GoldCityModlBossBgNames), (Texture texture) =>
		{
			SkyboxTextureList.TryAdd(GoldCityModlBossBgNames, texture);
			CallBack?.Invoke();
		});

		return BgNames.Length + 2;
	}

	private int SetRoadTextureList(Action CallBack)
	{
		for (int i = 0; i < BgNames.Length; i++)
		{
			ResourceManager.LoadTexture<int>(string.Format(fmtTexture_road, BgNames[i]), (Texture texture, int index) =>
			{
				RoadTextureList.TryAdd(BgNames[index], texture);
				CallBack?.Invoke();
			}, i);
		}
		
		ResourceManager.LoadTexture(string.Format(fmtTexture_road, DarkModlBossMonsterTXNames), (Texture texture) =>
		{
			RoadTextureList.TryAdd(DarkModlBossMonsterTXNames, texture);
			CallBack?.Invoke();
		});

		ResourceManager.LoadTexture(string.Format(fmtTexture_road, GoldCityModlBossBgNames), (Texture texture) =>
		{
			RoadTextureList.TryAdd(GoldCityModlBossBgNames, texture);
			CallBack?.Invoke();
		});
		
		return BgNames.Length + 2;
	}

	private int SetZhangaiTextureList(Action CallBack)
	{
		for (int i = 0; i < BgNames.Length; i++)
		{
			ResourceManager.LoadTexture<int>(string.Format(fmtTexture_zhangai, BgNames[i]),
				(Texture texture, int index) =>
				{
					zhangaiTextureList.TryAdd(BgNames[index], texture);
					CallBack?.Invoke();
				}, i);
		}

		ResourceManager.LoadTexture(string.Format(fmtTexture_zhangai, DarkModlBossMonsterTXNames), (Texture texture) =>
		{
			zhangaiTextureList.TryAdd(DarkModlBossMonsterTXNames, texture);
			CallBack?.Invoke();
		});

		ResourceManager.LoadTexture(string.Format(fmtTexture_zhangai, GoldCityModlBossBgNames), (Texture texture) =>
		{
			zhangaiTextureList.TryAdd(GoldCityModlBossBgNames, texture);
			CallBack?.Invoke();
		});
		
		return BgNames.Length + 2;
	}

	private int SetMonsterm12TextureList(Action CallBack)
	{
		for (int i = 0; i < MonsterTXNames.Length; i++)
		{
			ResourceManager.LoadTexture<int>(string.Format(fmtTexture_monsterm12, MonsterTXNames[i]),
				(Texture texture, int index) =>
				{
					Monsterm12TextureList.TryAdd(MonsterTXNames[index], texture);
					CallBack?.Invoke();
				}, i);
		}

		ResourceManager.LoadTexture(string.Format(fmtTexture_monsterm12, DarkModlBossMonsterTXNames),
			(Texture texture) =>
			{
				Monsterm12TextureList.TryAdd(DarkModlBossMonsterTXNames, texture);
				CallBack?.Invoke();
			});

		ResourceManager.LoadTexture(string.Format(fmtTexture_monsterm12, GoldCityModlBossMonsterTXNames),
			(Texture texture) =>
			{
				Monsterm12TextureList.TryAdd(GoldCityModlBossMonsterTXNames, texture);
				CallBack?.Invoke();
			});
		
		return MonsterTXNames.Length + 2;
	}

	private int SetrMonsterm14armorTextureList(Action CallBack)
	{
		for (int i = 0; i < MonsterTXNames.Length; i++)
		{
			ResourceManager.LoadTexture<int>(string.Format(fmtTexture_monsterm14armor, MonsterTXNames[i]),
				(Texture texture, int index) =>
				{
					Monsterm14armorTextureList.TryAdd(MonsterTXNames[index], texture);
					CallBack?.Invoke();
				}, i);
		}

		return MonsterTXNames.Length;
	}

	private int SetrMonsterm14TextureList(Action CallBack)
	{
		for (int i = 0; i < MonsterTXNames.Length; i++)
		{
			ResourceManager.LoadTexture<int>(string.Format(fmtTexture_monsterm14, MonsterTXNames[i]),
				(Texture texture, int index) =>
				{
					Monsterm14TextureList.TryAdd(MonsterTXNames[index], texture);
					CallBack?.Invoke();
				}, i);
		}

		ResourceManager.LoadTexture(string.Format(fmtTexture_monsterm14, DarkModlBossMonsterTXNames),
			(Texture texture) =>
			{
				Monsterm14TextureList.TryAdd(DarkModlBossMonsterTXNames, texture);
				CallBack?.Invoke();
			});

		ResourceManager.LoadTexture(string.Format(fmtTexture_monsterm14, GoldCityModlBossMonsterTXNames),
			(Texture texture) =>
			{
				Monsterm14TextureList.TryAdd(GoldCityModlBossMonsterTXNames, texture);
				CallBack?.Invoke();
			});

		return MonsterTXNames.Length + 2;
	}
	
	
	/// <summary>
	/// Chooses the starting index from the current play mode's level data, or 0 for other modes. It
	/// then subscribes to both scene-begin notifications.
	/// </summary>
	public override void Call4Init()
	{
		base.Call4Init();

		if (CurPlayMode == GAMEPLAYMODE.DARK)
		{
			m_curIndex = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurJinxLevelModeData()
				.MainTexcureColorNum;
		}
		else if (CurPlayMode == GAMEPLAYMODE.GOLDCITY)
		{
			m_curIndex = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
				.GetCurGoldCityJinxLevelModeData().MainTexcureColorNum;
		}
		else if (CurPlayMode == GAMEPLAYMODE.TRAVEL || CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL ||
		         CurPlayMode == GAMEPLAYMODE.HELLTTRAVEL)
		{
			m_curIndex = LevelGroupService.ShareSingleTon.GetMainTexcureColorNum(CurPlayMode, 1);
		}
		else
		{
			m_curIndex = 0;
		}

		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Change_SceneBegin);
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Change_SceneBegin_GM);
	}

	/// <summary>
	/// GM variant of the scene-begin handler. Unlike ChangeGameBackgroud, it has no travel-mode
	/// branch and uses the difficulty level plus one.
	/// </summary>
	private void NotifyChangeSceneBeginGMButton()
	{
		int level = ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel();
		level = level + 1;

		// In dark, gold city or test-gold mode the index is left as is and the current theme is
		// simply rebroadcast.
		if (CurPlayMode != GAMEPLAYMODE.DARK && CurPlayMode != GAMEPLAYMODE.GOLDCITY && !isTestGoldeCity)
		{
			JinxEventService eveserver = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
			if (curPlay.RealCurrectLevelName ==
			    unlockFunction.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE))
			{
				this.m_curIndex = GetIndexFromBGName("baozang");
			}
			else if (curPlay.RealCurrectLevelName ==
			         unlockFunction.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE))
			{
				this.m_curIndex = GetIndexFromBGName("feidu");
			}
			else if (curPlay.RealCurrectLevelName ==
			         unlockFunction.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE))
			{
				this.m_curIndex = GetIndexFromBGName("weilai");
			}
			else if (eveserver.GetEventModeStatus() && eveserver.GetNewStartEventInfo().id == 903)
			{
				{
					// Rotates through three themes by level: for example, level 5 gives 5 % 3 = 2,
					// which selects "dianyin". An index of 0 always selects "bai".
					if (m_curIndex == 0)
					{
						this.m_curIndex = GetIndexFromBGName("bai");
					}
					else if (level % 3 == 1)
					{
						this.m_curIndex = GetIndexFromBGName("bai");
					}
					else if (level % 3 == 2)
					{
						this.m_curIndex = GetIndexFromBGName("dianyin");
					}
					else
					{
						this.m_curIndex = GetIndexFromBGName("hei");
					}
				}
			}
			else if (guideOccured0)
			{
				// The index can grow past 11 here. It is brought back into range when the
				// broadcast reads curMonsterRimColor, so 11 becomes 12 and then 0.
				this.m_curIndex++;
			}
			else
			{
				// Before guide 0 has happened, the theme is fixed at the last table entry.
				this.m_curIndex = 11;
			}
		}

		// The broadcast must happen before m_preIndex is updated, so that the getters see a
		// changed index and recompute.
		m_isChanged = true;
		SendMessage4Change();
		m_preIndex = m_curIndex;
	}

	/// <summary>
	/// Changes the theme on qualifying levels, then calls addBlood if the condition below holds.
	/// </summary>
	private void NotifyChangeSceneBegin()
	{
		int eveChange = 0;

		int level = ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel();
		// With the default limit of 1 this is skipped, so eveChange stays 0 and every call changes
		// the theme.
		if (m_eveChangeLimit > 1)
		{
			eveChange = level % m_eveChangeLimit;
		}

		if (eveChange == 0)
		{
			ChangeGameBackgroud();
			// && binds tighter than ||. So addBlood runs either when all the map, mode and level
			// checks pass together, or whenever guide 0 has not happened.
			if (curPlay.RealCurrectLevelName !=
			    unlockFunction.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE)
			    && curPlay.RealCurrectLevelName !=
			    unlockFunction.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE)
			    && curPlay.RealCurrectLevelName !=
			    unlockFunction.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE)
			    && JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode() !=
			    GAMEPLAYMODE.DARK
			    && CurPlayMode != GAMEPLAYMODE.GOLDCITY
			    && level >= 1
			    || !guideOccured0)
			{
				if (CurPlayMode == GAMEPLAYMODE.HELLTTRAVEL)
				{
					ingamedatamanager.addBlood(false, 3);
				}
				else
				{
					ingamedatamanager.addBlood(false, 99);
				}
			}
		}
	}

	/// <summary>
	/// Chooses the next theme index from the guide maps, the event with id 903, the travel-mode
	/// level data, or by stepping one forward. It then broadcasts.
	/// </summary>
	private void ChangeGameBackgroud()
	{
		int level = ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel();
		if (CurPlayMode != GAMEPLAYMODE.DARK && CurPlayMode != GAMEPLAYMODE.GOLDCITY && !isTestGoldeCity)
		{
			JinxEventService eveserver = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
			if (curPlay.RealCurrectLevelName ==
			    unlockFunction.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE))
			{
				this.m_curIndex = GetIndexFromBGName("baozang");
			}
			else if (curPlay.RealCurrectLevelName ==
			         unlockFunction.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE))
			{
				this.m_curIndex = GetIndexFromBGName("feidu");
			}
			else if (curPlay.RealCurrectLevelName ==
			         unlockFunction.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE))
			{
				this.m_curIndex = GetIndexFromBGName("weilai");
			}
			else if (eveserver.GetEventModeStatus() && eveserver.GetNewStartEventInfo().id == 903)
			{
				{
					if (m_curIndex == 0)
					{
						this.m_curIndex = GetIndexFromBGName("bai");
					}
					else if (level % 3 == 1)
					{
						this.m_curIndex = GetIndexFromBGName("bai");
					}
					else if (level % 3 == 2)
					{
						this.m_curIndex = GetIndexFromBGName("dianyin");
					}
					else
					{
						this.m_curIndex = GetIndexFromBGName("hei");
					}
				}
			}
			else if (CurPlayMode == GAMEPLAYMODE.TRAVEL || CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL || CurPlayMode == GAMEPLAYMODE.HELLTTRAVEL)
			{
				if (guideOccured0)
				{
					// Travel modes take the theme for the current difficulty level from
					// LevelGroupService instead of stepping the index.
					this.m_curIndex = LevelGroupService.ShareSingleTon.GetMainTexcureColorNum(CurPlayMode, level);
				}
				else
				{
					this.m_curIndex = 11;
				}
			}
			else if (guideOccured0)
			{
				this.m_curIndex++;
			}
			else
			{
				this.m_curIndex = 11;
			}
		}

		m_isChanged = true;
		SendMessage4Change();
		this.m_preIndex = m_curIndex;
	}

	/// <summary>
	/// Linear search in BgNames, so "feidu" gives 3, "baozang" 4 and "weilai" 6. It returns 0 when
	/// the name is absent or isUserBaoZangFirstBgNames is set.
	/// </summary>
	private int GetIndexFromBGName(string BGName)
	{
		if (!isUserBaoZangFirstBgNames)
		{
			for (int i = 0; i < BgNames.Length; i++)
			{
				if (BgNames[i] == BGName)
				{
					return i;
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// Posts eight notifications, covering background, road, obstacle, three monster-texture types,
	/// post effect and particle colour. All values are read from the current getters.
	/// </summary>
	private void SendMessage4Change()
	{
		Hashtable param = new Hashtable();
		param["color"] = curBgColor;
		param["skybox"] = curSkyboxTexture;
		param["monsterm12"] = curMonsterm12Texture;
		param["monsterm14"] = curMonsterm14Texture;
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Change_BgColorTexture,
			param);
		// One Hashtable is reused and cleared between posts, so a receiver that keeps a reference
		// to it will later see different contents.
		param.Clear();
		param["road"] = curRoadTexture;
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.Notify_Change_RoadTexture, param);
		param.Clear();
		param["texture"] = curzhangaiTexture;
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Change_ZhangaiTexture,
			param);
		param.Clear();
		param["type"] = MonsterTextureType.M_t;
		// Reading curMonsterRimColor wraps m_curIndex in place. The index posted at the
		// post-effect step, and later stored in m_preIndex, is therefore the wrapped value.
		param["MRimcolor"] = curMonsterRimColor;
		param["texture"] = curMonsterm12Texture;
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Change_MonsterTexture,
			param);
		param.Clear();
		param["type"] = MonsterTextureType.M14_armor_t;
		param["MRimcolor"] = curMonsterRimColor;
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Change_MonsterTexture,
			param);
		param.Clear();
		param["type"] = MonsterTextureType.M14_t;
		param["MRimcolor"] = curMonsterRimColor;
		param["texture"] = curMonsterm14Texture;
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Change_MonsterTexture,
			param);
		param.Clear();
		param["index"] = this.m_curIndex;
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Change_PostEffectNomal,
			param);
		param.Clear();
		param["color"] = CurParticleColor;
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Change_ParticleColor,
			param);
	}

	/// <summary>
	/// Pass -1 for a random preset. Any other value must be 0–3, or the array lookups throw.
	/// </summary>
	public void ChangeCamra(int index)
	{
		Hashtable param = new Hashtable();
		param.Clear();
		if (index == -1)
		{
			// The integer overload of Random.Range excludes its upper bound, so the result is 0–3.
			// The same index also selects the position.
			index = UnityEngine.Random.Range(0, CameraRot.Length);
		}

		param["MCamaraRotion"] = CameraRot[index];
		if (index == -1)
		{
			index = UnityEngine.Random.Range(0, CameraPos.Length);
		}

		param["MCamaraPos"] = CameraPos[index];
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Change_MainCameraRot,
			param);
	}

	/// <summary>
	/// Restores the camera to the OrigPos and OrigRot values.
	/// </summary>
	public void HuanYuanCamera()
	{
		Hashtable param = new Hashtable();
		param["MCamaraRotion"] = OrigRot;
		param["MCamaraPos"] = OrigPos;
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Change_MainCameraRot,
			param);
	}

	/// <summary>
	/// Pass -1 for a random filter among the four choices. Any other value must be 0–3.
	/// </summary>
	public void ChangeLvJingType(int index)
	{
		Hashtable param = new Hashtable();
		if (index == -1)
		{
			index = UnityEngine.Random.Range(0, CurLvJingType.Length);
		}

		param.Clear();
		param["type"] = CurLvJingType[index].ToString();
		NotificationCenter.DefaultCenter.PostNotification(this,
			JinXNotificationConstant.NotifyChangePostEffectByLvJingType, param);
	}

	/// <summary>
	/// Turns the filter off by posting LvJingType.None as its name.
	/// </summary>
	public void HuanYuanLvJing()
	{
		LvJingType type = LvJingType.None;
		Hashtable param = new Hashtable();
		param.Clear();
		param["type"] = type.ToString();
		NotificationCenter.DefaultCenter.PostNotification(this,
			JinXNotificationConstant.NotifyChangePostEffectByLvJingType, param);
	}

	/// <summary>
	/// Returns null until the first broadcast, and the current road texture after that. The sibling
	/// texture getters below follow the same rule.
	/// </summary>
	public Texture roadTexture
	{
		get
		{
			{
				if (m_isChanged)
				{
					return curRoadTexture;
				}
			}

			return null;
		}
	}

	public Texture zhangaiTexture
	{
		get
		{
			{
				if (m_isChanged)
				{
					return curzhangaiTexture;
				}
			}

			return null;
		}
	}

	public Texture monsterm12Texture
	{
		get
		{
			{
				if (m_isChanged)
				{
					return curMonsterm12Texture;
				}
			}

			return null;
		}
	}

	public Texture monsterm14armorTexture
	{
		get
		{
			{
				if (m_isChanged)
				{
					return curMonsterm14armorTexture;
				}
			}

			return null;
		}
	}

	public Texture monsterm14Texture
	{
		get
		{
			{
				if (m_isChanged)
				{
					return curMonsterm14Texture;
				}
			}

			return null;
		}
	}

	private Vector3 CurCameraPos => Vector3.zero;
	private Vector3 CurCameraRot => Vector3.zero;

	/// <summary>
	/// Returns 1 before any broadcast (m_preIndex is -1); otherwise the saved difficulty level plus
	/// one.
	/// </summary>
	public int NextLevel
	{
		get
		{
			if (m_preIndex == -1)
			{
				return 1;
			}

			return ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel() + 1;
		}
	}
}
