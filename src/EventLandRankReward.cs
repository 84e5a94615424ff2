/*
 * Holds one reward entry tied to an event: a trophy_id string plus integer trophy_count and
 * mark_count. Like the other reward records, each property keeps a backing field and an
 * MD5Ex.encrypt digest, which the setter writes together. The getter recomputes the digest from
 * the backing field and throws when the two disagree, so tampered memory surfaces as an exception
 * on read rather than as a silently wrong value.
 */
using Core.Kernel.Cipher;
using System;
using UnityEngine;

public class EventLandRankReward
{
    int _id = 0;
    public int id
    {
        get
        {
            if (false == _md5_id.Equals(MD5Ex.encrypt(_id)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _id;
        }
        set
        {
            _id = value;
            _md5_id = MD5Ex.encrypt(_id) + "";
        }
    }
    int _event_id = 0;
    public int event_id
    {
        get
        {
            if (false == _md5_event_id.Equals(MD5Ex.encrypt(_event_id)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _event_id;
        }
        set
        {
            _event_id = value;
            _md5_event_id = MD5Ex.encrypt(_event_id) + "";
        }
    }
    string _trophy_id = "";
    public string trophy_id
    {
        get
        {
            if (false == _md5_trophy_id.Equals(MD5Ex.encrypt(_trophy_id)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _trophy_id;
        }
        set
        {
            _trophy_id = value;
            _md5_trophy_id = MD5Ex.encrypt(_trophy_id) + "";
        }
    }
    int _trophy_count = 0;
    public int trophy_count
    {
        get
        {
            // Reading trophy_count runs MD5Ex.encrypt on each access, so hot loops should cache
            // the value.
            if (false == _md5_trophy_count.Equals(MD5Ex.encrypt(_trophy_count)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _trophy_count;
        }
        set
        {
            _trophy_count = value;
            _md5_trophy_count = MD5Ex.encrypt(_trophy_count) + "";
        }
    }
    int _mark_count = 0;
    public int mark_count
    {
        get
        {
            if (false == _md5_mark_count.Equals(MD5Ex.encrypt(_mark_count)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _mark_count;
        }
        set
        {
            _mark_count = value;
            _md5_mark_count = MD5Ex.encrypt(_mark_count) + "";
        }
    }

    /// <summary>
    /// Digest fields start empty and are filled only by the matching setter.
    /// </summary>
    string _md5_id = "";
    string _md5_event_id = "";
    string _md5_trophy_id = "";
    string _md5_trophy_count = "";
    string _md5_mark_count = "";
}
