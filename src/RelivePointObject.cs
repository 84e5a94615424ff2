/*
 * Moves the shared player back onto this object's path at its stored proportion so play can resume
 * from there. ResetDatas first turns the object's local x into a lane index, which both relive
 * methods later pass to the player's left-right movement. Both relive methods read the follower's
 * next and ahead paths before resetting it, then re-link them so the path sequence continues past
 * this point. SetPlayerToRelivePoint also places the player's parent transform itself, while
 * RelivePlayers can pause the player when the next path is far away.
 */
using UnityEngine;
using DG.Tweening;

public class RelivePointObject : PathAwareObject
{
    public int CurrrentRoadIndex;
    // Start is called before the first frame update
    void Start()
    {
        
    }


    /// <summary>
    /// Maps local x to a lane using 3-unit bands centred on 0. The band (-1.5, 1.5] is lane 0, each
    /// further 3 units moves one lane, and anything beyond ±10.5 becomes ±4. For example, x = 5
    /// gives lane 2 and x = -9 gives lane -3.
    /// </summary>
    public override void ResetDatas()
    {
        var x = transform.localPosition.x;
        // Values above 3000 are shifted back by 4000 before the banding, so x = 4003 is treated as
        // 3 and lands in lane 1.
        if (x > 3000)
        {
            x = x - 4000;

        }
        if (x > -1.5 && x <= 1.5)
        {
            CurrrentRoadIndex = 0;
            return;
        }
        if (x <= -1.5 && x > -4.5)
        {
            CurrrentRoadIndex = -1;
            return;
        }
        if (x <= -4.5 && x > -7.5)
        {
            CurrrentRoadIndex = -2;
            return;
        }
        if (x <= -7.5 && x > -10.5)
        {
            CurrrentRoadIndex = -3;
            return;
        }
        if (x <= -10.5)
        {
            CurrrentRoadIndex = -4;
            return;
        }
        if (x <= 4.5 && x > 1.5)
        {
            CurrrentRoadIndex = 1;
            return;
        }
        if (x <= 7.5 && x > 4.5)
        {
            CurrrentRoadIndex = 2;
            return;
        }
        if (x <= 10.5 && x > 7.5)
        {
            CurrrentRoadIndex = 3;
            return;
        }
        if(x> 10.5)
        {
            CurrrentRoadIndex = 4;
            return;
        }
    }


    public void SetPlayerToRelivePoint()
    {
        RoadFollower player = Player.sharedPlayer().basicMovement.roadFollower;
        if(player == null)
        {
            return;
        }
        // These are read before Reset so the re-link below uses the follower's pre-reset next and
        // ahead paths.
        Path nextPathScriptTemp = player.GetNextPathScript();
        Path pathAheadTemp = player.pathAhead;

        if (path == player.pathAhead)
        {
            return;
        }

        // When this relive path was the next one, the current path goes into history, and below
        // the old path ahead becomes the new next path, moving the sequence forward by one.
        if (player.nextPathScript == path)
        {
            player.pastPaths.AddLast(player.pathScript);
        }
        player.Reset(clearPathRoadTriggerSet: false);
        player.enabled = true;
        player.pathScript = path;
        player.setCurrentProportion(zProportion);
        if (nextPathScriptTemp == path)
        {
            player.SetNextPathScript(pathAheadTemp);
        }
        else
        {
            player.SetNextPathScript(nextPathScriptTemp);
        }
        var newPosOrien = RoadFollower.getPositionByProportion(path, zProportion);
        Player.sharedPlayer().transform.parent.position = newPosOrien.position;
        Player.sharedPlayer().transform.parent.rotation = newPosOrien.rotation;
        // Only the local y returns to the spawn height; x and z keep their current offsets.
        Player.sharedPlayer().transform.localPosition = new Vector3(Player.sharedPlayer().transform.localPosition.x, bornLocalPosition.y, Player.sharedPlayer().transform.localPosition.z);


        Player.sharedPlayer().basicLeftRigthMovement.SetCurrentLeftRigthIndex(CurrrentRoadIndex);
        Player.sharedPlayer().basicLeftRigthMovement.SetToMiddleWithIndex(CurrrentRoadIndex);
    }


    private void ReSetPath()
    { 
    }

    public void RelivePlayers()
    {
        RoadFollower player = Player.sharedPlayer().roadFollower;
        if (player != null)
        {
            Path nextPathScriptTemp = player.GetNextPathScript();
            bool isVolidNext = nextPathScriptTemp != null;
            Path pathAheadTemp = player.pathAhead;



            if (path == pathAheadTemp)
            {
                return;
            }
            if (nextPathScriptTemp == path)
            {
                player.pastPaths.AddLast(player.pathScript);
            }
            player.Reset(clearPathRoadTriggerSet: false);
            player.enabled = activeAtStart;
            player.setPath(path);
            player.setCurrentProportion(zProportion);
            if(nextPathScriptTemp == path)
            {
                player.SetNextPathScript(pathAheadTemp);
            }
            else
            {
                player.SetNextPathScript(nextPathScriptTemp);
            }

            if(nextPathScriptTemp != null)
            {
                // A gap of more than 120 units between the current path's transform and the
                // captured next path stops movement and removes control.
                if(Vector3.Distance(player.pathScript.transform.position, nextPathScriptTemp.transform.position) > 120)
                {
                    Player.sharedPlayer().isPause = true;
                    Player.sharedPlayer().isControl = false;
                }
            }
            Player.sharedPlayer().setToMiddle();
            Player.sharedPlayer().transform.localPosition = new Vector3(Player.sharedPlayer().transform.localPosition.x, bornLocalPosition.y, Player.sharedPlayer().transform.localPosition.z);
            return;
        }
     
    }
}
