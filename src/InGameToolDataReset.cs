/*
 * Shows one of three tool pickups, held as the first three children, on a pooled path object. Each
 * reset draws a number from 1 to 100, maps it to shield, double energy or knife through the
 * probability fields, and redraws until the type differs from the static last type. The chosen
 * child is shown only if its function, t004, t005 or t006, is open. JinxRefreshSystemUnlock reruns
 * that check for the current type, and the object registers at Start for the matching unlock
 * notification.
 */
using UnityEngine;

public class InGameToolDataReset : PathAwareObject
{
    /// <summary>
    /// Shared by all instances; a reset redraws until its type differs from this value.
    /// </summary>
    private static int lastToolType = -1;
    private int randomNum;
    private int nowToolType = -1;
    public float doubleEnergyProbability = 0.4f;
    public float shieldProbability = 0.3f;
    public float kniefProbability = 0.3f;

    private void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_REFRESH_SYSTEM_UNLOCK);
    }

    public override void ResetDatas()
    {
        randomNum = getRandomNum();
        nowToolType = GetRandomoolType(randomNum);
        while (lastToolType == nowToolType)//循环直到和上一轮的随机结果不同
        {
            randomNum = getRandomNum();
            nowToolType = GetRandomoolType(randomNum);
        }
        SetNowToolStatus(nowToolType);
    }

    private int getRandomNum()
    {
        // Range(0, 100000) % 100 + 1 yields a value from 1 to 100.
        return UnityEngine.Random.Range(0, 1000 * 100) % 100 + 1;
    }

    private int GetRandomoolType(int num)
    {
        // With shield 0.3 and double energy 0.4, draws of about 1 to 30 give shield, 31 to 70 give
        // double energy and 71 to 100 give knife.
        if (num > 0 && num <= shieldProbability * 100)
        {
            return (int)TempSavePointType.SHIELD;
        }
        else if (num > shieldProbability * 100 && num <= (shieldProbability + doubleEnergyProbability) * 100)
        {
            return (int)TempSavePointType.DOUBLEENERGY;
        }
        else
        {
            return (int)TempSavePointType.KNIEF;
        }
    }

    private void SetNowToolStatus(int nowTypeIndex)
    {
        // All three children are hidden first, so a locked type leaves nothing shown.
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);
        // Recorded before the unlock checks, so a locked type that stays hidden still counts as
        // the last type.
        lastToolType = nowTypeIndex;
        if (JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("t004") == false && nowTypeIndex == (int)TempSavePointType.SHIELD)
        {
            return;
        }
        if (JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("t005") == false && nowTypeIndex == (int)TempSavePointType.DOUBLEENERGY)
        {
            return;
        }
        if (JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("t006") == false && nowTypeIndex == (int)TempSavePointType.KNIEF)
        {
            return;
        }
        if (nowTypeIndex == (int)TempSavePointType.SHIELD)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (nowTypeIndex == (int)TempSavePointType.DOUBLEENERGY)
        {
            transform.GetChild(1).gameObject.SetActive(true);
        }
        else if (nowTypeIndex == (int)TempSavePointType.KNIEF)
        {
            transform.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("tool random run in error");
        }
    }

    private void JinxRefreshSystemUnlock()
    {
        SetNowToolStatus(nowToolType);
    }
}
