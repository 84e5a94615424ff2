/*
 * Holds one event bonus record whose checked properties each keep a private backing field plus a
 * digest string produced by MD5Ex.encrypt. Every setter stores the value and refreshes its digest.
 * Every getter recomputes the digest from the backing field and throws when it no longer matches,
 * so a value altered in memory without going through the setter fails on the next read.
 * bonus_getwayprice also stores its value XOR-masked with a fresh random key. bonus_modol and
 * ratio are plain public fields with no check.
 */
using Core.Kernel.Cipher;
using System;
using UnityEngine;

public class EventAdditionInfo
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
    string _bonus_id = "";
    public string bonus_id
    {
        get
        {
            if (false == _md5_bonus_id.Equals(MD5Ex.encrypt(_bonus_id)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _bonus_id;
        }
        set
        {
            _bonus_id = value;
            _md5_bonus_id = MD5Ex.encrypt(_bonus_id) + "";
        }
    }
    string _bonus_value = "";
    public string bonus_value
    {
        get
        {
            if (false == _md5_bonus_value.Equals(MD5Ex.encrypt(_bonus_value)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _bonus_value;
        }
        set
        {
            _bonus_value = value;
            _md5_bonus_value = MD5Ex.encrypt(_bonus_value) + "";
        }
    }
    public string bonus_modol;
    int _bonus_getway = 0;
    public int bonus_getway
    {
        get
        {
            if (false == _md5_bonus_getway.Equals(MD5Ex.encrypt(_bonus_getway)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _bonus_getway;
        }
        set
        {
            _bonus_getway = value;
            _md5_bonus_getway = MD5Ex.encrypt(_bonus_getway) + "";
        }
    }
    int _bonus_getwayprice = 0;
    /// <summary>
    /// Mask for the price, redrawn on every set; the getter needs it to undo the XOR.
    /// </summary>
    int _bonus_getwaypriceKey = 0;
    public int bonus_getwayprice
    {
        get
        {
            if (false == _md5_bonus_getwayprice.Equals(MD5Ex.encrypt(_bonus_getwayprice)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            // Unmasks the stored value; e.g. setting 100 with key 7 stores 99, and 99 ^ 7 returns
            // 100.
            return _bonus_getwayprice ^ _bonus_getwaypriceKey;
        }
        set
        {
            // Random.Range with int arguments excludes the maximum, so the key lies in 0 to 65534.
            _bonus_getwaypriceKey = UnityEngine.Random.Range(0, 65535);
            _bonus_getwayprice = value ^ _bonus_getwaypriceKey;
            // The digest covers the masked value, matching what the getter hashes before
            // unmasking.
            _md5_bonus_getwayprice = MD5Ex.encrypt(_bonus_getwayprice) + "";

        }
    }
    public int ratio = 1;


    string _md5_id = "";
    string _md5_event_id = "";
    string _md5_bonus_id = "";
    string _md5_bonus_value = "";
    string _md5_bonus_getway = "";
    string _md5_bonus_getwayprice = "";
}
