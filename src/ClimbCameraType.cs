// 爬坡时相机的倾斜方向（InGameDataManager.ClimbCamera）
public enum ClimbCameraType
{
    /// <summary>
    /// Implicit values: RightClimb is 0, LeftClimb is 1.
    /// </summary>
    RightClimb,
    LeftClimb,
}
