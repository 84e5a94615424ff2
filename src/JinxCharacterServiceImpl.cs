/*
 * Loads character definitions and per-character hair unlock rules from two downloaded text tables,
 * split on tabs or spaces, and serves them by character id. InitCharacterData must run before
 * GetCharacterData. It fills the hair table first, because each character row takes its list from
 * it, and it marks the role service's default character as current. GetCharacterData keeps the
 * most recently requested character cached and copies its id into the static CurrectCharacterID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class JinxCharacterServiceImpl : JinxCharacterService
{
    /// <summary>
    /// Static, so every instance shares it; InitCharacterData and each successful GetCharacterData
    /// lookup overwrite it.
    /// </summary>
    public static string CurrectCharacterID = "c000";
    private Dictionary<string, JinxCharacterData> DiccharacterData;

    /// <summary>
    /// Starts as an empty object rather than null, so the id comparison in GetCharacterData can run
    /// before any character is selected.
    /// </summary>
    private JinxCharacterData CurrcectCharacter = new JinxCharacterData();
    /// <summary>
    /// Keyed by character id; each list holds that character's hair unlocks in table order.
    /// </summary>
    private Dictionary<string, List<CharacterUnlockHair>> characterUnLockHairData;

    public JinxCharacterServiceImpl()
    {
        
    }
    public void InitCharacterData()
    {
        CurrectCharacterID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
        // These null checks make each table load only once per instance.
        if (characterUnLockHairData == null)
        {
            characterUnLockHairData = new Dictionary<string, List<CharacterUnlockHair>>();
            string[] characterDataUnlockResPaths =
                JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("UnlockHairData", true).Split('\n');
            // Row 0 is a header and is skipped; the first blank or whitespace-only row ends the
            // parse, so any rows after it are ignored.
            for (int i = 1; i < characterDataUnlockResPaths.Length; i++)
            {
                if (characterDataUnlockResPaths[i].Trim().Length <= 0)
                {
                    break;
                }

                string[] data = characterDataUnlockResPaths[i].Split(new char[] {'\t', ' '});
                data = DeleteStringBlank.DeleteBlank(data);
                List<CharacterUnlockHair> characterUnlockHairs;
                // The list is created before the "-1" checks, so a character whose hair columns
                // are all "-1" still gets an empty list.
                if (!characterUnLockHairData.TryGetValue(data[0], out characterUnlockHairs))
                {
                    characterUnlockHairs = new List<CharacterUnlockHair>();
                    characterUnLockHairData.Add(data[0], characterUnlockHairs);
                }

                // Columns 2 and 3 hold up to two hair ids that share the level in column 1, and
                // "-1" means none. For example, "c000 3 h02 h03" adds two entries at level 3,
                // while "c000 5 h04 -1" adds one entry at level 5.
                if (data[2] != "-1")
                {
                    CharacterUnlockHair characterUnlockHair = new CharacterUnlockHair();
                    characterUnlockHair.unlockLevel = int.Parse(data[1]);
                    characterUnlockHair.unlockId = data[2];
                    characterUnlockHairs.Add(characterUnlockHair);
                }
                if (data.Length > 3 && data[3] != "-1")
                {
                    CharacterUnlockHair characterUnlockHair = new CharacterUnlockHair();
                    characterUnlockHair.unlockLevel = int.Parse(data[1]);
                    characterUnlockHair.unlockId = data[3];
                    characterUnlockHairs.Add(characterUnlockHair);
                }
            }
        }
        if (DiccharacterData == null)
        {
            DiccharacterData = new Dictionary<string, JinxCharacterData>();
            string[] characterDataResPaths = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("CharacterData", true).Split('\n');
            for (int i = 1; i < characterDataResPaths.Length; i++)
            {
                if (characterDataResPaths[i].Trim().Length <= 0)
                {
                    break;
                }

                string[] data = characterDataResPaths[i].Split(new char[] {'\t', ' '});
                data = DeleteStringBlank.DeleteBlank(data);
                JinxCharacterData itemData = new JinxCharacterData();
                itemData.characterId = data[0];
                itemData.characterName = data[1];
                itemData.isOpen = int.Parse(data[2]) == 1 ? true : false;
                itemData.characterPrefabName = data[3];
                itemData.characterNamePic = data[4];
                itemData.characterIconName = data[5];
                itemData.characterBtnIconName = data[6];
                itemData.characterCurrencyType = data[7];
                itemData.characterBuyCostCount = int.Parse(data[8]);
                itemData.topLevel = int.Parse(data[9]);
                // The en-US culture fixes '.' as the decimal separator whatever the device locale,
                // so "1.5" always parses as 1.5.
                itemData.climpOriginTime = float.Parse(data[10],new CultureInfo("en-US"));
                itemData.shieldOriginTime = float.Parse(data[11], new CultureInfo("en-US"));
                itemData.doubleEnergyOriginTime = float.Parse(data[12], new CultureInfo("en-US"));
                itemData.kniefOriginTime = float.Parse(data[13], new CultureInfo("en-US"));
                itemData.guiedMissleOriginTime = float.Parse(data[14], new CultureInfo("en-US"));
                itemData.selectedPicName = data[15];
                // The indexer throws KeyNotFoundException if this character has no row in the hair
                // table.
                itemData.unlockHairList = characterUnLockHairData[itemData.characterId];
                if (CurrectCharacterID == itemData.characterId)
                {
                    CurrcectCharacter = itemData;
                }

                // A duplicate character id makes Add throw ArgumentException.
                DiccharacterData.Add(itemData.characterId, itemData);

            }
        }
    }
    public JinxCharacterData GetCharacterData(string characterId)
    {
        // Repeated calls for the current character skip the dictionary lookup.
        if(CurrcectCharacter.characterId != characterId)
        {
            JinxCharacterData foundCharacter;
            if(DiccharacterData.TryGetValue(characterId, out foundCharacter))
            {
                CurrcectCharacter = foundCharacter;
                // The lookup also selects: a found character becomes current both for this
                // instance and in the static id.
                CurrectCharacterID = characterId;
            }
            else
            {
                // An unknown id returns null and leaves the current selection unchanged.
                return null;
            }
        }
        return CurrcectCharacter;
    }
}
