/*
 * Plain data for a flash sale. The tier class holds an ID, a target and a reward count as strings.
 * The base-data constructor loads the downloaded table named after the class and reads the event
 * name and start and end times from its second row.
 */
using System;
using BrireRel;

//闪购相关配置
public class QiaoYeLeiChongData
{
    public string LeiChongId;//闪购ID
    public string TargetJinDu;//每次累充挡位
    public string JinDuJiangLiCount;//每次累充挡位奖励
}

//闪购活动
public class QiaoYeXianShiLeiChongBaseData
{
    public string EventName { get; }//闪购名称

    public DateTime StartTime { get; }//闪购开启时间

    public DateTime EndTime { get; }//闪购结束时间
    public QiaoYeXianShiLeiChongBaseData()
    {
        string[] rows = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("QiaoYeXianShiLeiChongBaseData").Split('\n');
        // Row 0 is skipped. Cells split on tabs or spaces, so times use underscores in place of
        // spaces, and these are put back before parsing.
        string[] columns = rows[1].Split('\t',' ');
        
        EventName = columns[0];
        StartTime = columns[1].Replace("_", " ").TryParse2DateTimeEx();
        EndTime = columns[2].Replace("_", " ").TryParse2DateTimeEx();
    }
}
