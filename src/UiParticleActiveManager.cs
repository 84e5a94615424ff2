/*
 * Spawns short-lived UI particle and label effects from a shared object pool under a given parent
 * transform. Callers reach one lazily created instance through SharedUiParticleActiveManager. Each
 * Create or Greate method asks ObjectPool.DefaultObjectPool for a prefab path, and in the pool
 * callback parents the instance, sets its local scale, rotation and position, activates it and
 * schedules its return to the pool after a fixed or given number of seconds. The private fields
 * only keep the last instance a method received; CreateWeaponEvolution is the one method that
 * reads its field before fetching.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class UiParticleActiveManager : MonoBehaviour
{

    static UiParticleActiveManager uiParticleActiveManager;
    static GameObject uiParticleActiveManagerObj;
    /// <summary>
    /// Each field is overwritten by every call of its method, so it refers to the most recent
    /// instance even after that instance's scheduled return.
    /// </summary>
    private GameObject completeEquipmentPart;
    private GameObject buyEquipmentPart;
    private GameObject weaponLevelUp;
    private GameObject chengjiu_mianju;
    private GameObject unlockFunctionParticle;
    private GameObject weaponEvolustion;
    private GameObject EquipGetit;
    private GameObject Huanhua;

    AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

	public static UiParticleActiveManager SharedUiParticleActiveManager()
	{
		// Unity's bool conversion treats a destroyed component as false, so a new host GameObject
		// is created both on first use and after the previous one was destroyed.
		if (!uiParticleActiveManager)
		{
			uiParticleActiveManagerObj = new GameObject("Default uiParticleActiveManager");
			uiParticleActiveManager = uiParticleActiveManagerObj.AddComponent<UiParticleActiveManager>();
		}
		
		return uiParticleActiveManager;
	}

    /// <summary>
    /// 创建完成装备套装力量
    /// </summary>
    /// <param name="trs"></param>
    public void CreateCompleteEquipmentPart(Transform trs)
    {
        // Setup happens inside the pool callback, so it runs whenever the pool delivers the
        // object, not necessarily before this method returns.
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/taozhuang_liuguang", (gameobject) => {
            completeEquipmentPart = gameobject;
            completeEquipmentPart.transform.parent = trs;
            completeEquipmentPart.transform.localScale = Vector3.one;
            completeEquipmentPart.transform.localEulerAngles = Vector3.zero;
            completeEquipmentPart.transform.localPosition = Vector3.zero;
            completeEquipmentPart.SetActive(false);
            // Deactivating then activating forces components that start on enable to run again
            // even when the pooled instance arrives already active.
            completeEquipmentPart.SetActive(true);
            // The instance goes back to the pool after 1 second; each method below uses its own
            // fixed delay.
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(completeEquipmentPart, 1.0f);
        });
    }
    /// <summary>
    /// /购买装备完成
    /// </summary>
    /// <param name="trs">Trs.</param>
    public void CreateBuyEquipmentPart(Transform trs)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/shan_goumaichenggong", (gameobject) => {
            buyEquipmentPart = gameobject;
            buyEquipmentPart.transform.parent = trs;
            buyEquipmentPart.transform.localScale = new Vector3(1.21f, 1.19f, 1);
            buyEquipmentPart.transform.localRotation = Quaternion.identity;
            buyEquipmentPart.transform.localPosition = new Vector3(0,-10.5f, -1900);
            buyEquipmentPart.SetActive(false);
            buyEquipmentPart.SetActive(true);
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(buyEquipmentPart, 2.4f);
        });
    }
    /// <summary>
    /// 创建武器升级
    /// </summary>
    public void CreateWeaponLevelUpWithQuality(Transform trs,string weaponIconName)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/wuqishengji", (gameobject) => {
            weaponLevelUp = gameobject;
            weaponLevelUp.transform.parent = trs;
            weaponLevelUp.transform.localScale = Vector3.one;
            weaponLevelUp.transform.localRotation = Quaternion.identity;
            weaponLevelUp.transform.localPosition = new Vector3(0, 60, -1000);
            weaponLevelUp.SetActive(false);
            weaponLevelUp.SetActive(true);
            // Relies on the prefab's fourth child having a first child with a UISprite; the sprite
            // is set to the given icon name after activation.
            weaponLevelUp.transform.GetChild(3).GetChild(0).gameObject.GetComponent<UISprite>().spriteName = weaponIconName;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(weaponLevelUp, 3f);
        });
    }
    /// <summary>
    /// 幻化
    /// </summary>
    /// <param name="trs"></param>
    public void CreateHuanaHua(Transform trs, Weapon weapon)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/huanhua_par", (gameobject) => {
            Huanhua = gameobject;
            Huanhua.transform.parent = trs;
            Huanhua.transform.localScale = Vector3.one;
            Huanhua.transform.localRotation = Quaternion.identity;
            Huanhua.transform.localPosition = new Vector3(0, 200, -1000);
            Huanhua.SetActive(false);
            Huanhua.SetActive(true);
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(Huanhua, 2.1f);
        });
    }
    /// <summary>
    /// 武器升级
    /// 只有黄色光效
    /// </summary>
    public void CreateWeaponLevelUp(Transform trs)
    {
        // Same prefab as CreateWeaponLevelUpWithQuality but placed at a different offset and
        // without changing the icon sprite.
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/wuqishengji", (gameobject) => {
            weaponLevelUp = gameobject;
            weaponLevelUp.transform.parent = trs;
            weaponLevelUp.transform.localScale = Vector3.one;
            weaponLevelUp.transform.localRotation = Quaternion.identity;
            weaponLevelUp.transform.localPosition = new Vector3(-160, -180, -2600);
            weaponLevelUp.SetActive(false);
            weaponLevelUp.SetActive(true);
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(weaponLevelUp, 3f);
        }); 
    }

    public void CreateAchivementMask(Transform trs)
	{
        // The stamp sound plays and the UI music volume is set to 1 before the mask effect is
        // fetched.
        mAudioService.PlaytAudio("SFX_Icon_Stamp", 1, false);
        mAudioService.SetUIBGMVolume(1);
        // The coroutine runs on this manager's GameObject and sets the UI music volume to 1 again
        // one second later.
        StartCoroutine(DealyReturnBGM());
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/chengjiu_mianju 1", (gameobject) => {
            chengjiu_mianju = gameobject;
            chengjiu_mianju.transform.parent = trs;
            chengjiu_mianju.transform.localScale = Vector3.one;
            chengjiu_mianju.transform.localRotation = Quaternion.identity;
            chengjiu_mianju.transform.localPosition = new Vector3(0, 0, -2000);
            chengjiu_mianju.SetActive(false);
            chengjiu_mianju.SetActive(true);
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(chengjiu_mianju, 2f);
        });
    }

    IEnumerator DealyReturnBGM()
    {
        yield return new WaitForSeconds(1f);

        mAudioService.SetUIBGMVolume(1);
    }


    public void CreateUnlockFunctionParticle(float time, Transform transformParent, bool isFromResult = false)
    {
        // Unlike the other effects this one is not toggled active, and the caller chooses how many
        // seconds it stays out of the pool.
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/jiesuogongneng", (gameobject) => {
            unlockFunctionParticle = gameobject;
            unlockFunctionParticle.transform.parent = transformParent;
            unlockFunctionParticle.transform.localScale = Vector3.one;
            // Effects shown from a result screen sit at z -600; all others stay at the parent's
            // origin.
            if (isFromResult)
            {
                unlockFunctionParticle.transform.localPosition = new Vector3(0, 0, -600);
            }
            else
            {
                unlockFunctionParticle.transform.localPosition = new Vector3(0, 0, 0);
            }
            unlockFunctionParticle.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(unlockFunctionParticle, time);
        });
    }
    /// <summary>
    /// 武器进化的粒子特效
    /// </summary>
    /// <param name="trs"></param>
    public void CreateWeaponEvolution(Transform trs)
    {
        // When the field already holds an object it is re-placed and restarted directly; otherwise
        // a new instance is fetched from the pool.
        if (!weaponEvolustion)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/tupo", (gameobject) => {
                weaponEvolustion = gameobject;
                weaponEvolustion.transform.parent = trs;
                weaponEvolustion.transform.localScale = Vector3.one;
                weaponEvolustion.transform.localRotation = Quaternion.identity;
                weaponEvolustion.transform.localPosition = new Vector3(14, 380, -1000);
                weaponEvolustion.SetActive(false);
                weaponEvolustion.SetActive(true);
                ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(weaponEvolustion, 2f);
                // Clearing the field inside the callback means the next call goes through the pool
                // path again.
                weaponEvolustion = null;
            });
            return;
        }
        weaponEvolustion.transform.parent = trs;
        weaponEvolustion.transform.localScale = Vector3.one;
        weaponEvolustion.transform.localRotation = Quaternion.identity;
        weaponEvolustion.transform.localPosition = new Vector3(14, 380, -1000);
        weaponEvolustion.SetActive(false);
        weaponEvolustion.SetActive(true);
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(weaponEvolustion, 2f);
    }

    /// <summary>
    /// 获得武器的特效
    /// </summary>
    /// <param name="trs"></param>
    public void CreateEquipGetit(Transform trs)
    {
        // Uses the same tupo prefab as CreateWeaponEvolution, placed at the parent's x and y
        // origin.
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/tupo", (gameobject) => {
            EquipGetit = gameobject;
            EquipGetit.transform.parent = trs;
            EquipGetit.transform.localScale = Vector3.one;
            EquipGetit.transform.localRotation = Quaternion.identity;
            EquipGetit.transform.localPosition = new Vector3(0, 0, -1000);
			EquipGetit.SetActive (false);
			EquipGetit.SetActive (true);
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(EquipGetit, 2f);
        });
    }

    public void GreateGetWuqi(Transform trs, float multiplier)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/WuQiUi-Buy", (gameobject) => {
            var getWuqiSprite = gameobject;
            // The label shows the multiplier as a rounded percentage, e.g. 0.256 gives
            // RoundToInt(25.6) = 26 and "+26%", while 0.125 gives 12.5, which Mathf.RoundToInt
            // rounds to the even 12, giving "+12%".
            getWuqiSprite.GetComponent<UILabelModel_Float>().SetValue(multiplier, (x) => { return string.Format("+{0}%", Mathf.RoundToInt(x*100)); });
            getWuqiSprite.transform.parent = trs;
            getWuqiSprite.transform.localScale = Vector3.one;
            getWuqiSprite.transform.localRotation = Quaternion.identity;
            getWuqiSprite.transform.localPosition = new Vector3(0, 1.1f, 0);

            // Only activated, not toggled off first, so an instance that arrives already active is
            // not restarted by this call.
            getWuqiSprite.SetActive(true);

            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getWuqiSprite, 3f);
        });
    }

    public void GreateShengjiWuqi(Transform trs, float multiplier)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/WuQiUi-Shengji", (gameobject) => {
            var getWuqiSprite = gameobject;
            getWuqiSprite.GetComponent<UILabelModel_Float>().SetValue(multiplier, (x) => { return string.Format("+{0}%", Mathf.RoundToInt(x * 100)); });
            getWuqiSprite.transform.parent = trs;
            getWuqiSprite.transform.localScale = Vector3.one;
            getWuqiSprite.transform.localRotation = Quaternion.identity;
            getWuqiSprite.transform.localPosition = new Vector3(0, 1.1f, 0);

            getWuqiSprite.SetActive(true);

            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getWuqiSprite, 3f);
        });
    }
    public void GreateZhuangbeiWuqi(Transform trs)
    {
        // This variant has no number label, so no multiplier is taken or set.
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/WuQiUi-ZhuangBei", (gameobject) => {
            var getWuqiSprite = gameobject;
            getWuqiSprite.transform.parent = trs;
            getWuqiSprite.transform.localScale = Vector3.one;
            getWuqiSprite.transform.localRotation = Quaternion.identity;
            getWuqiSprite.transform.localPosition = new Vector3(0, 1.1f, 0);

            getWuqiSprite.SetActive(true);

            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getWuqiSprite, 3f);
        });
    }
    public void GreateZhuangbeiBroken(Transform trs, float multiplier)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/WuQiUi-BroKen", (gameobject) => {
            var getWuqiSprite = gameobject;
            getWuqiSprite.GetComponent<UILabelModel_Float>().SetValue(multiplier, (x) => { return string.Format("+{0}%", Mathf.RoundToInt(x * 100)); });
            getWuqiSprite.transform.parent = trs;
            getWuqiSprite.transform.localScale = Vector3.one;
            getWuqiSprite.transform.localRotation = Quaternion.identity;
            // Placed at the parent's origin, unlike the 1.1 y offset used by the other WuQiUi
            // effects.
            getWuqiSprite.transform.localPosition = new Vector3(0, 0f, 0);

            getWuqiSprite.SetActive(true);

            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getWuqiSprite, 3f);
        });
    }
}
