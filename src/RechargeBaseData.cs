/*
 * Holds one recharge event's settings, keeping the name and two integer fields next to a digest
 * from Core.Kernel.Cipher.MD5Ex.encrypt. Each setter stores the value and refreshes its digest,
 * and each getter recomputes the digest and throws if it no longer matches. Reading therefore
 * fails once a backing field changes by any route other than its setter. The integers are also
 * stored XORed with a random mask.
 */
using System;
using System.Collections.Generic;
public class RechargeBaseData
{
    string eventName;
    public string EventName
    {
        get
        {
            if(!_md5_EventName.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(eventName)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return eventName;
        }
        set
        {
            eventName = value;
            _md5_EventName = Core.Kernel.Cipher.MD5Ex.encrypt(eventName);
        }
    }
    string _md5_EventName = "";

    public System.DateTime StartTime;
    public System.DateTime EndTime;

    /// <summary>
    /// Mask drawn in the setter, so value 7 with mask 3 is stored as 4 and read back as 4 ^ 3 = 7.
    /// </summary>
    int addr_ChiXuDays;
    int _ChiXuDays;
    string _md5_ChiXuDays = "";
    public int ChiXuDays {
        get
        {
            if (!_md5_ChiXuDays.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_ChiXuDays)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _ChiXuDays ^ addr_ChiXuDays;
        }
        set
        {
            // Range with int arguments excludes the upper bound, so masks fall in 0..65534. A new
            // mask is drawn on every write, and the digest covers the masked value rather than the
            // plain one.
            addr_ChiXuDays = UnityEngine.Random.Range(0, 65535);
            _ChiXuDays = value ^ addr_ChiXuDays;
            _md5_ChiXuDays = Core.Kernel.Cipher.MD5Ex.encrypt(_ChiXuDays);
        }
    }

    int addr_SingleRechargeTargetAmount;
    int _SingleRechargeTargetAmount;
    string _md5_SingleRechargeTargetAmount = "";
    public int SingleRechargeTargetAmount {
        get
        {
            if (!_md5_SingleRechargeTargetAmount.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_SingleRechargeTargetAmount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _SingleRechargeTargetAmount ^ addr_SingleRechargeTargetAmount;
        }
        set 
        {
            addr_SingleRechargeTargetAmount = UnityEngine.Random.Range(0, 65535);
            _SingleRechargeTargetAmount = value ^ addr_SingleRechargeTargetAmount;
            _md5_SingleRechargeTargetAmount = Core.Kernel.Cipher.MD5Ex.encrypt(_SingleRechargeTargetAmount);
        } 
    }

    public Dictionary<string,int> SingleRechargePurchaseIDs;
   
    public List<JinxReward> SingleRechargeReward;
}
