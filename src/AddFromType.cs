// 点券累充记录的来源（QiaoYeBiManager 的 LM 参数，只用于记录）
public static class AddFromType
{
    public const string Message = "Message";
}
