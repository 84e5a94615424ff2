/// <summary>
/// Base for equipment-part data built from a ShanZhiPartConfig subtype. Nearly every property
/// returns a field of PartConfig unchanged, with ShanZhiId reading the config's EquipmentId.
/// CanUploadImageChangeMate is derived: it is true only when the material name is neither null,
/// empty nor "0", so "0" gives false and any other text gives true. ShanZhiHaveBuff and SortIndex
/// are plain settable state kept on the data object. FenShuJiaCheng returns FaLaoHuHang.JiaFaLao(0)
/// and ignores assignments, while UIFenShuJiaCheng stores whatever is set and starts at 0.
/// </summary>
public abstract class PartData<T> : ZBBaseData<T>, IPartData where T : ShanZhiPartConfig
{
    public PartData(T config) : base(config)
    {}

    public int ShanZhiId
    {
        get
        {
            return PartConfig.EquipmentId;
        }
    }

    public ZBPartType PartType
    {
        get
        {
            return PartConfig.PartType;
        }
    }
    
    public ZBPartType NeeCheckPart
    {
        get
        {
            return PartConfig.NeeCheckPart;
        }
    }
    
    public int UpgradeGroupId
    {
        get
        {
            return PartConfig.UpgradeGroupId;
        }
    }
    
    public string RoleModelEquipPrefabPath
    {
        get
        {
            return PartConfig.RoleModelEquipPrefabPath;
        }
    }
    
    public string RoleModelEquipPlusPrefabPath
    {
        get
        {
            return PartConfig.RoleModelEquipPlusPrefabPath;
        }
    }
    
    public string PartPlusPrefabPath
    {
        get
        {
            return PartConfig.PartPlusPrefabPath;
        }
    }
    
    public bool CanControllSpecialBone
    {
        get
        {
            return PartConfig.CanControllSpecialBone;
        }
    }
    
    public bool IsOpenSpecialBoneMoRenValue
    {
        get
        {
            return PartConfig.IsOpenSpecialBoneMoRenValue;
        }
    }
    
	public bool isSiWa
	{
		get {
			return PartConfig.isSiWa;
		}
	}

	public bool CanUploadImageChangeMate
	{
		get
		{
			return
				!string.IsNullOrEmpty(PartConfig.CanChangeUploadImageMateName) && PartConfig.CanChangeUploadImageMateName != "0";
		}
	}

	public string CanChangeUploadImageMateName
	{
		get
		{
			return PartConfig.CanChangeUploadImageMateName;
		}
	}
    
    public bool ShanZhiHaveBuff { get; set; }
    
    public int SortIndex { get; set; }
    
	public override string FenShuJiaCheng 
	{
		get
		{
			return FaLaoHuHang.JiaFaLao(0);
		}

		set
		{
			// ignored
		}
	}

	private float _UIFenShuJiaCheng = 0;
    public override float UIFenShuJiaCheng
    {
        get
        {
            return _UIFenShuJiaCheng;
        }

        set
        {
            _UIFenShuJiaCheng = value;
        }
    }
}
