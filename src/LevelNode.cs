/*
 * A serializable snapshot of one transform node. It stores world and local position, rotation and
 * scale as separate float fields, one per axis. Child nodes of the same type are nested inside it,
 * so a whole hierarchy can be stored as one tree.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelNode
{
    public int levelNodeName;
    //position
    public float levelNodePostionX;
    public float levelNodePostionY;
    public float levelNodePostionZ;
    /// <summary>
    /// The local position is stored next to the world position, so a node can be placed either
    /// relative to its parent or absolutely.
    /// </summary>
    public float levelNodeLocalPostionX;
    public float levelNodeLocalPostionY;
    public float levelNodeLocalPostionZ;
    //rotaion
    public float levelNodeRoationX;
    public float levelNodeRoationY;
    public float levelNodeRoationZ;
    //scale
    public float levelNodeScaleX;
    public float levelNodeScaleY;
    public float levelNodeScaleZ;

    /// <summary>
    /// Each child is a full LevelNode with its own children, so any code that walks the tree has to
    /// recurse through this list.
    /// </summary>
    public IList<LevelNode> levelNodeChilds;
}
