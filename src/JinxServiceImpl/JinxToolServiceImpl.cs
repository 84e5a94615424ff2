/*
 * Loads four data tables from the download server's Load when constructed and keeps them as lists
 * for later lookups. Each table is split into lines, the first line is skipped as a header, and
 * rows are parsed until the first blank line. In-game tool rows also fill two static dictionaries
 * keyed by tool type, which the duration and range getters read. Pregame tool counts are kept in
 * SunnyPlayerPrefs under TOTAL_TOOL_KEY plus the enum name. Text ids such as "t004" are turned
 * into JINX_TOOL_TYPE by ConvertToolIdToToolType, which both the loaders and the id-based count
 * methods use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Core.Kernel.Cipher;
using PreviewLabs;
using UnityEngine;

namespace JinxServiceImpl
{
    public class JinxToolServiceImpl : JinxToolService
    {
        /// <summary>
        /// One entry per pregame data row, in file order; GetToolData returns the first entry whose
        /// type matches.
        /// </summary>
        private List<PreGameTool> allPregameToolDatas;
        private List<InGameTool> allInGameToolDatas;
        private List<CheckPointQianDai> CheckPointQianDaiDatas;
        private List<CheckPointHuoDongBi> CheckPointHuoDongBiDatas;
        
        /// <summary>
        /// Static, so every instance shares them, but LoadAllTools assigns new dictionaries, so
        /// building another instance rebuilds them.
        /// </summary>
        private static Dictionary<JINX_TOOL_TYPE, float> DicInGameToolUsedRange;
        private static Dictionary<JINX_TOOL_TYPE, float> DicInGameToolBornTime;
        /// <summary>
        /// Prefix for the stored counts; for SHIELD the key is "TOTAL_TOOL_KEYSHIELD", because
        /// ToString gives the enum name with nothing between.
        /// </summary>
        public static string TOTAL_TOOL_KEY = "TOTAL_TOOL_KEY";
        
        /// <summary>
        /// The manager is fetched from the factory on every access, so the current one is used
        /// rather than one saved at construction.
        /// </summary>
        private RenWuJianTingManager mRenWuJianTingManager {
            get {
                return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
            }
        }
        
        public JinxToolServiceImpl()
        {
            LoadAllTools();
            LoadCheckPointQianDai();
            LoadCheckPointHuodongBi();
        }

        private void LoadAllTools()
        {
            string[] allTools = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("PregameToolData", true).Split('\n');
            allPregameToolDatas = new List<PreGameTool>();
            DicInGameToolUsedRange = new Dictionary<JINX_TOOL_TYPE, float>();
            DicInGameToolBornTime = new Dictionary<JINX_TOOL_TYPE, float>();
            string str = string.Empty;
            for (int i = 1; i < allTools.Length; i++)
            {
                // Stops at the first blank line, so any rows after a gap are dropped rather than
                // skipped over.
                if (allTools[i].Trim().Length == 0)
                {
                    break;
                }

                // Splitting on both tab and space means no field may hold a space, which is why
                // descriptions use underscores.
                string[] values = allTools[i].Split('\t', ' ');
                values = DeleteStringBlank.DeleteBlank(values);
                PreGameTool tool = new PreGameTool();
                tool.toolName = System.Convert.ToString(values[1]);
                // Turns the underscores back into spaces, e.g. "Double_coin_time" becomes "Double
                // coin time".
                tool.toolDescription = values[2].Replace("_", " ");
                // The cost is stored as FaLaoHuHang.JiaFaLao returns it for the raw column text,
                // not as a parsed number.
                tool.toolCost = FaLaoHuHang.JiaFaLao(System.Convert.ToString(values[3]));
                // Column 0 holds the text id; an id that ConvertToolIdToToolType does not know
                // becomes SCORE_MULTIPLIER_UP.
                str = System.Convert.ToString(values[0]);
                tool.preToolType = ConvertToolIdToToolType(str);
                allPregameToolDatas.Add(tool);
            }

            allTools = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("InGameToolData", true).Split('\n');
            allInGameToolDatas = new List<InGameTool>();
            for (int i = 1; i < allTools.Length; i++)
            {
                if (allTools[i].Trim().Length == 0)
                {
                    break;
                }

                string[] values = allTools[i].Split('\t', ' ');
                values = DeleteStringBlank.DeleteBlank(values);
                InGameTool tool = new InGameTool();
                tool.toolName = System.Convert.ToString(values[1]);
                // The en-US culture fixes '.' as the decimal separator, so "1.5" reads as 1.5 even
                // where the device culture uses a comma; columns are id, name, born time, range.
                tool.toolBornTime = float.Parse(System.Convert.ToString(values[2]),new CultureInfo("en-US"));
                tool.toolUsedRange = float.Parse(System.Convert.ToString(values[3]),new CultureInfo("en-US"));
                str = System.Convert.ToString(values[0]);
                tool.inGameToolType = ConvertToolIdToToolType(str);
                allInGameToolDatas.Add(tool);

                // Only the first row of each type reaches the dictionaries; later rows of the same
                // type stay in the list but do not change the lookups.
                if (!DicInGameToolUsedRange.ContainsKey(tool.inGameToolType))
                {
                    DicInGameToolUsedRange.Add(tool.inGameToolType, tool.toolUsedRange);
                }

                if (!DicInGameToolBornTime.ContainsKey(tool.inGameToolType))
                {
                    DicInGameToolBornTime.Add(tool.inGameToolType, tool.toolBornTime);
                }
            }
        }

        private void LoadCheckPointQianDai()
        {
            // Rows hold a level difficulty and a coin count; int.Parse throws on a cell that is
            // not a whole number.
            string[] allCheckPointQianDai = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("CheckPointQianDai", true).Split('\n');
            CheckPointQianDaiDatas = new List<CheckPointQianDai>();
            for (int i = 1; i < allCheckPointQianDai.Length; i++)
            {
                if ((allCheckPointQianDai[i].Trim().Length == 0) || (allCheckPointQianDai[i].Trim().Length == 0))
                {
                    break;
                }

                string[] values = allCheckPointQianDai[i].Split('\t', ' ');
                values = DeleteStringBlank.DeleteBlank(values);
                CheckPointQianDai check = new CheckPointQianDai();
                check.LevelDiffcult = int.Parse(values[0]);
                check.CoinCount = int.Parse(values[1]);
                CheckPointQianDaiDatas.Add(check);
            }
        }

        private void LoadCheckPointHuodongBi()
        {
            // Same layout as the previous table, with the second column read as the HuodongBi
            // count.
            string[] allCheckPointQianDai = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("CheckPointHuodongBi", true).Split('\n');
            CheckPointHuoDongBiDatas = new List<CheckPointHuoDongBi>();
            for (int i = 1; i < allCheckPointQianDai.Length; i++)
            {
                if ((allCheckPointQianDai[i].Trim().Length == 0) || (allCheckPointQianDai[i].Trim().Length == 0))
                {
                    break;
                }

                string[] values = allCheckPointQianDai[i].Split('\t', ' ');
                values = DeleteStringBlank.DeleteBlank(values);
                CheckPointHuoDongBi check = new CheckPointHuoDongBi();
                check.LevelDiffcult = int.Parse(values[0]);
                check.HuodongBiCount = int.Parse(values[1]);
                CheckPointHuoDongBiDatas.Add(check);
            }
        }

        /// <summary>
        /// Returns the list itself, so changes made by a caller are seen by every later caller.
        /// </summary>
        public List<CheckPointQianDai> GetAllCheckPointQianDaiDatas()
        {
            return CheckPointQianDaiDatas;
        }

        public List<CheckPointHuoDongBi> GetAllCheckPointHuodongBi()
        {
            // Loads on demand if the list is still null when asked for.
            if (CheckPointHuoDongBiDatas == null)
            {
                LoadCheckPointHuodongBi();
            }

            return CheckPointHuoDongBiDatas;
        }

        public int GetPregameToolCount(JINX_TOOL_TYPE toolType)
        {
            return SunnyPlayerPrefs.GetInt(TOTAL_TOOL_KEY + toolType.ToString());
        }

        public int GetPregameToolCountFormId(string toolId)
        {
            return GetPregameToolCount(ConvertToolIdToToolType(toolId));
        }

        public void AddPregameToolCount(JINX_TOOL_TYPE toolType, int deltaCount)
        {
            // Read, add, then write back; a negative delta lowers the count. The third argument is
            // fixed to true here, while the id-based overload lets the caller choose it.
            int count = SunnyPlayerPrefs.GetInt(TOTAL_TOOL_KEY + toolType.ToString());
            SunnyPlayerPrefs.SetInt(TOTAL_TOOL_KEY + toolType.ToString(), count + deltaCount, true);
        }

        public void AddPregameToolCountWithToolId(string toolId, int deltaCount, bool flushNow = true)
        {
            // Only gains go to mRenWuJianTingManager; spending, with a negative or zero delta, is
            // not reported.
            if (deltaCount > 0) {
				mRenWuJianTingManager.AddGetGameToolCount (FaLaoHuHang.JiaFaLao(deltaCount));
            }
			
            JINX_TOOL_TYPE jinxToolType = ConvertToolIdToToolType(toolId);
            int count = SunnyPlayerPrefs.GetInt(TOTAL_TOOL_KEY + jinxToolType.ToString());
            SunnyPlayerPrefs.SetInt(TOTAL_TOOL_KEY + jinxToolType.ToString(), count + deltaCount, flushNow);
        }

        /// <summary>
        /// Linear scan over the pregame list; returns null when no row has this type.
        /// </summary>
        public PreGameTool GetToolData(JINX_TOOL_TYPE toolType)
        {
            for (int i = 0; i < allPregameToolDatas.Count; i++)
            {
                if (allPregameToolDatas[i].preToolType == toolType)
                {
                    return allPregameToolDatas[i];
                }
            }

            return null;
        }

        public List<InGameTool> GetAllInGameToolsData()
        {
            return allInGameToolDatas;
        }

        /// <summary>
        /// Returns the born-time column value kept for this type, or 0 when no in-game row had it.
        /// </summary>
        public float GetInGameToolDuration(JINX_TOOL_TYPE toolType)
        {
            float duration;
            if (DicInGameToolBornTime.TryGetValue(toolType, out duration))
            {
                return duration;
            }

            return 0f;
        }

        /// <summary>
        /// Returns the range column value kept for this type, or 0 when no in-game row had it.
        /// </summary>
        public float GetInGameToolRange(JINX_TOOL_TYPE toolType)
        {
            float range;
            if (DicInGameToolUsedRange.TryGetValue(toolType, out range))
            {
                return range;
            }
            return 0f;
        }

        /// <summary>
        /// Exact, case-sensitive matching, so "T003" or " t003" does not match any branch.
        /// </summary>
        private JINX_TOOL_TYPE ConvertToolIdToToolType(string toolId)
        {
            if (toolId == "t000")
            {
                return JINX_TOOL_TYPE.SCORE_MULTIPLIER_UP;
            }
            else if (toolId == "t001")
            {
                return JINX_TOOL_TYPE.COIN_MULTIPLIER;
            }
            else if (toolId == "t002")
            {
                return JINX_TOOL_TYPE.LIFE_ADDITION;
            }
            else if (toolId == "t003")
            {
                return JINX_TOOL_TYPE.ATTACK_ACCURATE;
            }
            else if (toolId == "t004")
            {
                return JINX_TOOL_TYPE.SHIELD;
            }
            else if (toolId == "t005")
            {
                return JINX_TOOL_TYPE.DOUBLE_ENERGY;
            }
            else if (toolId == "t006")
            {
                return JINX_TOOL_TYPE.ELECTRIC_KNIFE;
            }
            else if (toolId == "t007")
            {
                return JINX_TOOL_TYPE.FLY_MISSILE;
            }
            else if (toolId == "t008")
            {
                return JINX_TOOL_TYPE.BOMB;
            }
            else if (toolId == "t009")
            {
                return JINX_TOOL_TYPE.ATK_UP;
            }
            else if (toolId == "t010")
            {
                return JINX_TOOL_TYPE.PREGAMESHIELD;
            }
			else if (toolId == "t011")
            {
                return JINX_TOOL_TYPE.CHUNJIETIMEUP;
            }

            // Any id not matched above, null included, ends up here as SCORE_MULTIPLIER_UP, the
            // same value as "t000".
            return JINX_TOOL_TYPE.SCORE_MULTIPLIER_UP;
        }
    }
}
