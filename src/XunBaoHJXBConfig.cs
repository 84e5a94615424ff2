/*
 * Reads the single data row of the XunBaoHJXBConfig table in the constructor and exposes its
 * values as read-only properties. The first four columns are kept in FaLaoHuHang.JiaFaLao form,
 * and the fifth is expanded into KeyPool, a list of chest types.
 */
using System;
using System.Collections.Generic;

public class XunBaoHJXBConfig
{
    public string DailyTimes { get; }
    public string JianGeTime{ get; }
    public string MeiCiTime{ get; }
    public string KeyCount{ get; }
    public List<XunBaoChestType> KeyPool { get; }

    public XunBaoHJXBConfig()
    {
        string[] parserRows = JinxServiceFactory.SharedJinxServiceFactory()
            .GetDownLoadServer()
            .Load("XunBaoHJXBConfig", true).Split('\n');
        // Split('\n') leaves an empty last element when the text ends with a newline, so such a
        // file has 3 entries and also logs here; row 1 is parsed regardless.
        if (parserRows.Length > 2)
        {
            UnityEngine.Debug.LogError("基础配置应该只有1行标题和1行内容，不会出现第3行的");
        }

        string[] parserRow = parserRows[1].Split(new char[] { '\t', ' ' });
        parserRow = DeleteStringBlank.DeleteBlank(parserRow);
        int column = 0;
        DailyTimes = FaLaoHuHang.JiaFaLao(parserRow[column++]);
        JianGeTime = FaLaoHuHang.JiaFaLao(parserRow[column++]);
        MeiCiTime = FaLaoHuHang.JiaFaLao(parserRow[column++]);
        KeyCount = FaLaoHuHang.JiaFaLao( parserRow[column++]);
        KeyPool = new List<XunBaoChestType>();
        // Entries look like type,count joined by ';', and each type is added count times; for
        // example, A,2;B,1 gives A, A, B.
        var strTypes = parserRow[column++].Split(";");
        foreach (var strType in strTypes)
        {
            var typeCounts = strType.Split(",");
            var type = BrireRel.EnumGetter<XunBaoChestType>.GetEnum(typeCounts[0]);
            var count = IntTool.Parse(typeCounts[1]);
            for (int i = 0; i < count; i++)
            {
                KeyPool.Add(type);
            }
        }
        
    }
}
