/*
 * A level record: an integer level name, a list of child indices and a list of root LevelNode
 * trees.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelData
{
    public int levelName;
    public IList<ChildIndicesData> levelChildindicesList;
    public IList<LevelNode> levelNodeList;
}
