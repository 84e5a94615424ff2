/*
 * Fills the market chest panel's slots from market chest data and shows a chest cooldown that
 * refreshes every second while the object is enabled. InitItem writes entry i into the i-th child
 * of the first child's first child, so the panel needs at least as many slots as there are
 * entries. OnEnable starts PluseTime, which formats the remaining time from GetDuration as
 * HH:MM:SS.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JinxMarketChest : MonoBehaviour
{
    Transform gridContainer;
    [SerializeField] UILabel timeText;

    public static string CD_CHEST_0_KEY
    {
        get
        {
            return GMKeys.K_T_CD_C;
        }
    }

    void Awake()
    {

    }

    public void InitItem()
    {
        var data = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllMarketChestData();
        float num = data.Count;
        for (int i = 0; i < num; i++)
        {
            // Slot layout: child 1/0 is the name label, 2 the description, 3/0/0 the price and
            // 3/0/1 the cost icon.
            var poGameObject = transform.GetChild(0).GetChild(0).GetChild(i).gameObject;
            poGameObject.gameObject.SetActive(true);
            // Each slot is renamed to its data index.
            poGameObject.name = i.ToString();
            poGameObject.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = data[i].name.Replace("_", " ");
            poGameObject.transform.GetChild(2).GetComponent<UILabel>().text = data[i].desc;
            poGameObject.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<UILabel>().text = data[i].price;
            poGameObject.transform.GetChild(3).GetChild(0).GetChild(1).GetComponent<UISprite>().spriteName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(data[i].costType).spriteName;
        }
    }

    void OnEnable()
    {
        StopCoroutine(PluseTime());
        StartCoroutine(PluseTime());
    }

    System.DateTime GetDuration()
    {
        System.DateTime sendTime = new System.DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // The format pattern holds only literal digits and separators, so the base is always
        // midnight on 1970-01-01, and adding the remaining seconds makes Hour/Minute/Second read
        // as the countdown, e.g. 3725 seconds shows 01:02:05.
        return System.DateTime.Parse(sendTime.ToString("1970-01-01 00:00:00", JinxServerTimeServiceImpl.cultureInfo)).AddSeconds(JinxServiceFactory.SharedJinxServiceFactory().GetTimeService().GetAbsoluteCountDownRemainedDuration(CD_CHEST_0_KEY, TimeService.CHEST_0_CD));
    }

    IEnumerator PluseTime()
    {
        while (true)
        {
            // While the label is hidden, the text is not updated but the loop keeps running.
            if (timeText.gameObject.activeSelf)
            {
                System.DateTime remainingTime = GetDuration();
                timeText.text = string.Format("{0:D2}", remainingTime.Hour) + ":" + string.Format("{0:D2}", remainingTime.Minute)
                                  + ":" + string.Format("{0:D2}", remainingTime.Second);

            }
            // The label refreshes once per second.
            yield return new WaitForSeconds(1.0f);
        }
    }

    public void RefreshSatus()
    {

    }
}
