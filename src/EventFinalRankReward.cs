/*
 * Holds one reward entry for an event: two integers, start_num and end_num, and a rewards string.
 * Each of the five properties pairs a private backing field with a digest string from
 * MD5Ex.encrypt. The setter stores both. The getter rehashes the backing field and throws if the
 * result differs from the stored digest, so any value changed in memory outside the setter is
 * rejected on its next read.
 */
using Core.Kernel.Cipher;
using System;

public class EventFinalRankReward
{

    int _id = 0;
    public int id
    {
        get
        {
            // Equals compares the stored string with the fresh encrypt result; any mismatch means
            // the field changed without its setter.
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
    int _start_num = 0;
    public int start_num
    {
        get
        {
            if (false == _md5_start_num.Equals(MD5Ex.encrypt(_start_num)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _start_num;
        }
        set
        {
            _start_num = value;
            _md5_start_num = MD5Ex.encrypt(_start_num) + "";
        }
    }
    int _end_num = 0;
    public int end_num
    {
        get
        {
            if (false == _md5_end_num.Equals(MD5Ex.encrypt(_end_num)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _end_num;
        }
        set
        {
            _end_num = value;
            _md5_end_num = MD5Ex.encrypt(_end_num) + "";
        }
    }
    string _rewards = "";
    public string rewards
    {
        get
        {
            if (false == _md5_rewards.Equals(MD5Ex.encrypt(_rewards)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _rewards;
        }
        set
        {
            _rewards = value;
            _md5_rewards = MD5Ex.encrypt(_rewards) + "";
        }
    }

    /// <summary>
    /// There is one digest per checked property, and each is written only by that property's
    /// setter.
    /// </summary>
    string _md5_id = "";
    string _md5_event_id = "";
    string _md5_start_num = "";
    string _md5_end_num = "";
    string _md5_rewards = "";
}
