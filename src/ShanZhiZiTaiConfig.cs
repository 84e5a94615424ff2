/*
 * Pose configs: each holds a pose ID, the animator type and clip to play, whether the weapon stays
 * visible during the clip, and when the real character comes back. The HenShin and Sailor subtypes
 * copy those animation fields from a base config and add a ShanZhiYuSheData preset.
 */
using PreviewLabs;
using UnityEngine;

public class ShanZhiZiTaiConfig : ISuiPianData
{
	public string ZiTaiId;
	public CharacterAnimatorType AnimatorType;
	public string AnimatorClipName;						// 形象的播放动作
	public bool OnAnimatorCanShowWeapon;				// 播放动作时，是否显示当前武器
	public string QianZhiAnimatorPath;					// 切换武器的特效
	public float ShowRealCharacterTime;					// 触发特效开始播放的时间（播放完后显示正常的形象）
    
    /// <summary>
    /// Only this member is a property; the others are public fields.
    /// </summary>
    public string HeChengSuiPianCost { get; set;}
}

public class ShanZhiZiTaiConfig_HenShin : ShanZhiZiTaiConfig
{
    public ShanZhiYuSheData YuSheData;

    /// <summary>
    /// Copies ZiTaiId and the five animation fields from data; HeChengSuiPianCost is not copied.
    /// </summary>
    public ShanZhiZiTaiConfig_HenShin(ShanZhiZiTaiConfig data, ShanZhiYuSheData yuSheData)
    {
        ZiTaiId = data.ZiTaiId; 
        AnimatorType = data.AnimatorType;
        AnimatorClipName = data.AnimatorClipName;
        OnAnimatorCanShowWeapon = data.OnAnimatorCanShowWeapon;
        QianZhiAnimatorPath = data.QianZhiAnimatorPath;
        ShowRealCharacterTime = data.ShowRealCharacterTime;
        // Builds a new ShanZhiYuSheData from yuSheData instead of storing the caller's instance.
        YuSheData = new ShanZhiYuSheData(yuSheData);;
    }
}

public class ShanZhiZiTaiConfig_Sailor : ShanZhiZiTaiConfig
{
    public ShanZhiYuSheData YuSheData;

    /// <summary>
    /// Copies the same fields as the HenShin constructor, but takes no preset from outside.
    /// </summary>
    public ShanZhiZiTaiConfig_Sailor(ShanZhiZiTaiConfig data)
    {
        ZiTaiId = data.ZiTaiId; 
        AnimatorType = data.AnimatorType;
        AnimatorClipName = data.AnimatorClipName;
        OnAnimatorCanShowWeapon = data.OnAnimatorCanShowWeapon;
        QianZhiAnimatorPath = data.QianZhiAnimatorPath;
        ShowRealCharacterTime = data.ShowRealCharacterTime;
        // The preset is built from fixed literal arguments, so every Sailor pose gets the same
        // one.
        YuSheData = new ShanZhiYuSheData(0, "h00_123", "e84_0", "e84_1", "e84_2", "e84_3");
    }
}

/// <summary>
/// Weapon transform offsets for a pose: position, rotation as Euler angles, and scale.
/// </summary>
public class ShanZhiZiTaiWeaponLocateConfig
{
	public Vector3 Position;				// 当前武器位置偏移
	public Vector3 EulerAngles;				// 欧拉角
	public Vector3 Scale;					// 拉升
}
