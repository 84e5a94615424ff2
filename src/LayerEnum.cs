/// <summary>
/// 层级枚举
/// </summary>
public enum LayerEnum
{
    /// <summary>
    /// Unity's built-in layers keep their fixed numbers 0, 1, 2, 4 and 5; the later members name
    /// user layers from 6 to 30.
    /// </summary>
    Default = 0,
    TransparentFX = 1,
    IgnoreRaycast = 2,
    Water = 4,
    UI = 5,
    UIplayer = 6,
    NGUI = 8,
    Popup = 9,
    _3D = 10,
    CustomSkybox = 18,
    Demise = 20,
    Player = 22,
    SpecialRoad = 23,
    Blood = 24,
    SideBox = 25,
    bumpBox = 26,
    bonusCoin = 27,
    AR = 28,
    weaponclip = 29,
    particle = 30
    
}
