/*
 * Plain record of four integer ids, all defaulting to zero, unchecked.
 */
using UnityEngine;


public class EventGroup
{
    public int id = 0;
    public int event_id = 0;
    public int group_id = 0;
    public int user_id = 0;

}
