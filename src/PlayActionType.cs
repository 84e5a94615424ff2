// 点券累充记录的操作（QiaoYeBiManager 的 FM 参数，只用于记录）
public static class PlayActionType
{
    public const string AddDianQuan = "AddDianQuan";
}
