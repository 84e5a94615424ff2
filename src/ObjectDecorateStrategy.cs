/*
 * Configures a spawned object according to its source name. Names starting with E_N_ or E_F_ are
 * monsters. Their parameters come from a dictionary that is loaded on first use. They are copied
 * onto a ThiefMonster, FlyMonster or Monster component, chosen by name prefix. The object's first
 * child is then repositioned and the object is renamed. Objects whose current name starts with LM_
 * or IO_ are only renamed. Any other object is returned unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectDecorateStrategy : IObjectDecorateStrategy
{
    private Dictionary<string, MonsterParameter> monsterNameToParameter;

    public GameObject DecorateObject(GameObject obj, string origanalame, float bornZ)
    {
        // The parameter table is fetched once and cached in the field on the first call.
        if (monsterNameToParameter == null) IniteData();
        if (origanalame.StartsWith("E_N_") || origanalame.StartsWith("E_F_"))
        {
            if (origanalame.StartsWith("E_N_T"))
            {
                // The dictionary indexer throws KeyNotFoundException if the name has no parameter
                // entry.
                obj.GetComponent<ThiefMonster>().scareDistance = monsterNameToParameter[origanalame].advanceDistance;
                obj.GetComponent<ThiefMonster>().monsterSpeedLimitingDistance =
                    monsterNameToParameter[origanalame].advanceVelcityZ;
                // The float is truncated to an int, so 2.9 becomes 2.
                obj.GetComponent<ThiefMonster>().everyCoinTreasure =
                    (int) monsterNameToParameter[origanalame].flyMonsterStartFollowY;

                if (origanalame.StartsWith("E_N_TC"))
                {
                    obj.GetComponent<ThiefMonster>().isDiamondMonster = false;
                }
                else if (origanalame.StartsWith("E_N_TD"))
                {
                    obj.GetComponent<ThiefMonster>().isDiamondMonster = true;
                }
                else if (origanalame.StartsWith("E_N_TR"))
                {
                    // coinMonsterRadom acts as a 0–1 probability scaled to 100000. For example,
                    // 0.3 makes it a coin monster when the roll is at most 30000, about 30% of the
                    // time.
                    if (Random.Range(0f, 100000f) <=
                        obj.GetComponent<RandomTheifMonster>().coinMonsterRadom *
                        100000)
                    {
                        obj.GetComponent<ThiefMonster>().isDiamondMonster = false;
                    }
                    else
                    {
                        obj.GetComponent<ThiefMonster>().isDiamondMonster = true;
                    }
                }
            }
            else if (origanalame.StartsWith("E_N_F"))
            {
                // For fly monsters the fields cross over: advanceVelcityZ sets the follow distance
                // and advanceDistance sets the follow height.
                obj.GetComponent<FlyMonster>().followPlayerDistance =
                    monsterNameToParameter[origanalame].advanceVelcityZ;
                obj.GetComponent<FlyMonster>().followPlayerHight =
                    monsterNameToParameter[origanalame].advanceDistance;
                obj.GetComponent<FlyMonster>().canfollowPlayerHight =
                    monsterNameToParameter[origanalame].flyMonsterStartFollowY;
            }
            else
            {
                // E_F_ names, and E_N_ names not matching T or F, land here.
                obj.GetComponent<Monster>().advanceDistance = monsterNameToParameter[origanalame].advanceDistance;
                obj.GetComponent<Monster>().advanceVelcityZ = monsterNameToParameter[origanalame].advanceVelcityZ;
            }

            obj.transform.GetChild(0).localPosition = new Vector3(0, 1, 0);
            obj.name = origanalame;
            return obj;
        }
        else if (obj.name.StartsWith("LM_") || obj.name.StartsWith("IO_"))
        {
            obj.name = origanalame;
            return obj;
        }

        return obj;
    }

    public GameObject SetDecorateObjectName(GameObject obj)
    {
        // The object's current name is replaced by whatever the asset manager returns for it.
        obj.name = ObjectPoolAssetManager.ShareSingleTon.GetDecorateName(obj.name);
        return obj;
    }

    private void IniteData()
    {
        monsterNameToParameter = JinxServiceFactory.SharedJinxServiceFactory()
            .GetQuaviRiaDataService()
            .GetMonsterParameter();
    }
}
