/*
 * Holds one holiday sign-in activity's settings: its name, unlock type and costs, sale ids, start
 * and end times, and prefab path. Three cost values are not stored as plain ints. Each setter
 * draws a fresh random key, stores the value XORed with that key, and records an MD5Ex digest of
 * the stored number. Each getter recomputes the digest, throws if it no longer matches, and then
 * XORs the key back out.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;
using UnityEngine;

public class HolidaySignConfig
 {
     /// <summary>
     /// Digest strings paired with the three masked costs; they stay empty until the constructor
     /// runs each setter.
     /// </summary>
     private string _md5_UnlockBigSignJiFenCost = "";
     private string _md5_NormaoBuQianCost = "";
     private string _md5_BigBuQianCost = "";
     
     //节日名称
     public string HolidayName;
     //解锁奖励形式
     public string  UnlockType;
     //解锁所需余额参数
     public int  UnlockCost;
     //解锁所需大签积分参数
     private int _UnlockBigSignJiFenCostKey;
     private int _UnlockBigSignJiFenCost;
     public int UnlockBigSignJiFenCost
     {
         get
         {
             if (!_md5_UnlockBigSignJiFenCost.Equals(
                     MD5Ex.encrypt(_UnlockBigSignJiFenCost)
                 ))
             {
                 throw new Exception("== memory is changed,内存被修改了 ==");
             }

             // Example: setting 100 with key 3 stores 103, and reading gives 103 ^ 3 = 100.
             return _UnlockBigSignJiFenCost ^ _UnlockBigSignJiFenCostKey;
         }
         set
         {
             // Range with int arguments excludes the upper bound, so the key is 0 to 65534; every
             // write draws a new key.
             _UnlockBigSignJiFenCostKey = UnityEngine.Random.Range(0, 65535);
             _UnlockBigSignJiFenCost = value ^ _UnlockBigSignJiFenCostKey;
             _md5_UnlockBigSignJiFenCost = MD5Ex.encrypt(_UnlockBigSignJiFenCost);
         }
     }

     //解锁所需大签积分的商品id
     public Dictionary<string, int> UnlockBigSignJiFenSaleIds;
     // 活动开始时间
     public DateTime AllStartTime;
     // 活动结束时间
     public DateTime AllEndTime;
     //补签一次花费
     private int _NormaoBuQianCostKey;
     private int _NormaoBuQianCost;
     public int NormaoBuQianCost
     {
         get
         {
             if (!_md5_NormaoBuQianCost.Equals(
                     MD5Ex.encrypt(_NormaoBuQianCost)
                 ))
             {
                 throw new Exception("== memory is changed,内存被修改了 ==");
             }

             return _NormaoBuQianCost ^ _NormaoBuQianCostKey;
         }
         set
         {
             _NormaoBuQianCostKey = UnityEngine.Random.Range(0, 65535);
             _NormaoBuQianCost = value ^ _NormaoBuQianCostKey;
             _md5_NormaoBuQianCost = MD5Ex.encrypt(_NormaoBuQianCost);
         }
     }
    // 大签补签一次花费
    private int _BigBuQianCostKey;
    private int _BigBuQianCost;
    public int BigBuQianCost
    {
        get
        {
            if (!_md5_BigBuQianCost.Equals(
                    MD5Ex.encrypt(_BigBuQianCost)
                ))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _BigBuQianCost ^ _BigBuQianCostKey;
        }
        set
        {
            _BigBuQianCostKey = UnityEngine.Random.Range(0, 65535);
            _BigBuQianCost = value ^ _BigBuQianCostKey;
            _md5_BigBuQianCost = MD5Ex.encrypt(_BigBuQianCost);
        }
    }
    
        
   
     //预制体地址
     public string PrefabPath;

      
      /// <summary>
      /// Assigning 0 through each setter gives every key, masked value and digest a matching set
      /// before any getter runs.
      /// </summary>
      public HolidaySignConfig()
      {
          UnlockBigSignJiFenCost = 0;
          NormaoBuQianCost = 0;
          BigBuQianCost = 0;
      }
 }
