/*
 * Draws a line on this object's LineRenderer through the positions of up to four tracked Monsters,
 * refreshed every frame. AddFirstLiner must run before AddLiner: it fetches the renderer, creates
 * or clears the list, records the first monster and turns on the per-frame updates.
 */
using System.Collections.Generic;
using UnityEngine;

public class LinerManager : MonoBehaviour
{
    List<Monster> LinerConerList;

    bool canUpdateConerPosition;
    GameObject firstCorner;

    LineRenderer lineRender;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (canUpdateConerPosition)
        {
            // Exactly four points are always written. With two monsters, points 0 and 1 take their
            // positions, and points 2 and 3 both repeat the second monster's position.
            for (int i = 0; i < 4; i++)
            {
                if (LinerConerList.Count > i)
                {
                    lineRender.SetPosition(i, LinerConerList[i].GetPosition());
                }
                else
                {
                    lineRender.SetPosition(i, LinerConerList[LinerConerList.Count - 1].GetPosition());
                }
            }
        }
    }

    /// <summary>
    /// 添加连线对象
    /// </summary>
    public void AddLiner(Monster monster)
    {
        LinerConerList.Add(monster);
    }

    /// <summary>
    ///添加第一个连线对象
    /// </summary>
    public void AddFirstLiner(Monster monster ,GameObject firstCorner)
    {
        lineRender = gameObject.GetComponent<LineRenderer>();
        if (LinerConerList == null)
        {
            LinerConerList = new List<Monster>();
        }
        else
        {
            LinerConerList.Clear();
        }
        canUpdateConerPosition = true;
        this.firstCorner = firstCorner;
        LinerConerList.Add(monster);
    }
}
