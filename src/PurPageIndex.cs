// 支付流程统计的步骤号（FlurryStatisticsGame.PurchaseInfoStep 的 Step）：
// JinxBillingService 发起为 0、1，结果为 12 起；Unity IAP 里的几步排在两者之间。
public static class PurPageIndex
{
    public const int SDKUnityIAPGetReady = 2;
    public const int SDKUnityIAPBuyProduct = 3;
    public const int SDKUnityIAPBuyProductFinish = 4;
    public const int SDKUnityIAPCheck = 5;
}
