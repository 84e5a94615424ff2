/*
 * Base config for one equipment part: a digest-guarded EquipmentId and plain properties for part
 * type, the part it depends on, upgrade chain, prefab paths, bone flags and material swapping.
 * QiaoBaConfig extends it.
 */
using System;
using Core.Kernel.Cipher;

public class ShanZhiPartConfig : ZBBaseConfig
{
    private int _EquipmentId;
    private string _md5_EquipmentId ="";
    
    /// <summary>
    /// Same value-plus-MD5Ex scheme as the other configs. Set it only through the property, or the
    /// next read throws.
    /// </summary>
    public int EquipmentId
    {
        get
        {
            if (!_md5_EquipmentId.Equals(MD5Ex.encrypt(_EquipmentId)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _EquipmentId;
        }

        set
        {
            _EquipmentId = value;
            _md5_EquipmentId = MD5Ex.encrypt(_EquipmentId);
        }
    }
    
    
    public ZBPartType PartType { get; set; }  // 部件类型
    public ZBPartType NeeCheckPart { get; set; }  // 依赖部件类型
    public int UpgradeGroupId { get; set; }   // 升级链id
    // 单换部件配置
    public string RoleModelEquipPrefabPath { get; set; }
    public string RoleModelEquipPlusPrefabPath { get; set; }
    /// <summary>
    /// Prefab paths are kept as strings; this class does not check them.
    /// </summary>
    public string PartPlusPrefabPath { get; set; }

    // 骨骼操作配置
    public bool CanControllSpecialBone { get; set; }
    public bool IsOpenSpecialBoneMoRenValue { get; set; }
    
    // 丝袜部件
    public bool isSiWa { get; set; }

    // 修改形象图集材质名称
    // 1. 为null 不能改图集材质
    // 2. "0" 什么都不做
    // 3. 其他 根据材质名更换图集
    public string CanChangeUploadImageMateName { get; set; }
}
