using System;
using UnityEngine.Purchasing;

/// <summary>
/// 在 SDKUnityIAP 上配置的商品（商品目录 IAPProductCatalog.json 之外追加的）
/// </summary>
[Serializable]
public class IAPProduct
{
    public string id;
    public ProductType productType;
}
