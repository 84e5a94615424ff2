/*
 * Plain data for an event task and its list of rewards, each reward being a type string and a
 * count.
 */
using System.Collections;
using System.Collections.Generic;

public class EventTask
{
    public int id;
    public JinxTaskType JinxTaskType;
    public int targetMode;
    public string targetType;
    public int targetCount;
    public IList<EventReward> rewards;
    public string desc;
}

public class EventReward
{
    public string rewardType;
    public int rewardCount;
}
