/*
 * Contract for game tools. Pregame tool counts are read or changed by enum type or by string id.
 * It also covers tool config lookups, in-game durations and ranges, and checkpoint data lists.
 */
using System.Collections.Generic;
using UnityEngine;


public interface JinxToolService
{
    int GetPregameToolCount(JINX_TOOL_TYPE toolType);

    void AddPregameToolCount(JINX_TOOL_TYPE toolType, int deltaCount);

    void AddPregameToolCountWithToolId(string toolId, int deltaCount, bool flushNow = true);

    PreGameTool GetToolData(JINX_TOOL_TYPE toolType);

    List<InGameTool> GetAllInGameToolsData();

    float GetInGameToolDuration(JINX_TOOL_TYPE toolType);

    float GetInGameToolRange(JINX_TOOL_TYPE toolType);

    List<CheckPointQianDai> GetAllCheckPointQianDaiDatas();

    List<CheckPointHuoDongBi> GetAllCheckPointHuodongBi();

	int GetPregameToolCountFormId(string toolId);
}
