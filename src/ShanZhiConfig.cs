/*
 * Equipment config whose ID, buff amount and score bonus string are each kept with an MD5Ex
 * digest. Each getter checks that digest, so a value changed in memory without its setter makes
 * the next read throw. The other properties are plain auto-properties.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;

public class ShanZhiConfig
{
    private int _equipmentId ;
    private string _md5_equipmentId = "";

    /// <summary>
    /// Each write sets the value and its digest together; writing the private field alone makes the
    /// next get throw.
    /// </summary>
    public int EquipmentId
    {
        get
        {
            // The digest is computed again on every read, so each access pays one MD5Ex.encrypt
            // call.
            if (!_md5_equipmentId.Equals(MD5Ex.encrypt(_equipmentId)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _equipmentId;
        }

        set
        {
            _equipmentId = value;
            _md5_equipmentId = MD5Ex.encrypt(_equipmentId);
        }
    }
    public string EquipmentName { get; set; }
    public string EquipmentIntro { get; set; }
    public NewBuffType EquipmentBuffType { get; set; }
    
    private int _BuffAddCount;
    private string _md5_BuffAddCount = "";
    /// <summary>
    /// Guarded the same way as EquipmentId; ShanZhiData.BuffAddCount reads through here and throws
    /// in the same case.
    /// </summary>
    public int BuffAddCount
    {
        get
        {
            if (!_md5_BuffAddCount.Equals(MD5Ex.encrypt(_BuffAddCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _BuffAddCount;
        }

        set
        {
            _BuffAddCount = value;
            _md5_BuffAddCount = MD5Ex.encrypt(_BuffAddCount);;
        }
    }
    public string BuffInfo { get; set; }
    public bool OnlyShowInOwn { get; set; }
    public bool HideInGreen { get; set; }
    public int CiTiaoGroupId { get; set; }
    public int SortIndex { get; set; }

    public List<string> StoreList { get; set; }
    
    /// <summary>
    /// The string form of the score bonus is guarded the same way, with a digest of the whole text.
    /// </summary>
    private string _FenShuJiaCheng;
    private string _md5_FenShuJiaCheng = "";

    /// <summary>
    /// 分数加成(10086_0.2) + (10086_5.6)
    /// </summary>
    public string FenShuJiaCheng
    {
        get
        {
            if (!_md5_FenShuJiaCheng.Equals(MD5Ex.encrypt(_FenShuJiaCheng)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _FenShuJiaCheng;
        }

        set
        {
            _FenShuJiaCheng = value;
            _md5_FenShuJiaCheng = MD5Ex.encrypt(_FenShuJiaCheng);
        }
    }
    
}
