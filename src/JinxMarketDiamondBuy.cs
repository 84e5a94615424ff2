/*
 * On Start, loads all market diamond data and takes its own index from the parent object's name,
 * which must parse as an integer or int.Parse throws. PayFail only logs an error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JinxMarketDiamondBuy : MonoBehaviour

{
    private IList<JinxMarketDiamondData> diamondData;
    private int diamondIndex;

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }


    void Start()
    {
        diamondData = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllMarketDiamondData();

        diamondIndex = int.Parse(transform.parent.name);
    }

    public void PayFail(string payType)
    {
        Debug.LogError("Pay Fial");
    }
}
