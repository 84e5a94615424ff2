/// <summary>
/// Message kinds with explicit values; Unknow = 0 is the default.
/// </summary>
public enum LiaoTianMessageType
{
    Unknow = 0,

    Text = 1,

    Image = 2,

    Audio = 3,

    Video = 4,

    Location = 5,

    File = 6,
}
