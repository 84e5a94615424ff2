/*
 * Formats numbers for display in two ways: as a short string with a K/M/B/T suffix, or as Chinese
 * numerals built digit by digit. Both methods are static and keep no state.
 */
using System;
using System.Text;
using UnityEngine;

public static class NumberUtil
{
    /// <summary>
    /// 获取带单位的数字字符串
    /// </summary>
    /// <param name="number"></param>
    /// <param name="fixedPoint">要保留的小数位数</param>
    /// <param name="start">要从几位开始，才带有单位</param>
    /// <returns></returns>
    public static string GetUnitString(double number, int fixedPoint = 2, int start = 3)
    {
        string numstr = string.Empty;
        // The sign is kept apart and put back in front at the end, so the unit logic below only
        // sees non-negative values.
        if (number < 0)
        {
            numstr = "-";
            number = Math.Abs(number);
        }
        // With the default start of 3 the limit is 1000, so 999 prints as "999" with no decimals.
        if (number < System.Convert.ToInt32(Mathf.Pow(10f, (float)start)))
        {
            return numstr + number.ToStringEX("F0");
        }
        else
        {
            //单位
            string[] units = { "", "K", "M", "B", "T" };
            int index = 0;
            // Example: 1234567 becomes 1234.567 at index 1, then 1.234567 at index 2, so it prints
            // "1.23M". Values past trillions stay at index 4 and keep the "T" suffix.
            while (number >= 1000 && index < units.Length - 1)
            {
                index++;
                number /= 1000;
            }
            return numstr + number.ToStringEX($"F{fixedPoint}") + units[index];
        }
    }

    /// <summary>
    /// 获取数字对应的中文名称
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public static string GetNumChineseString(int number)
    {
        string[] chineseDigits = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        string[] chineseUnits = { "", "十", "百", "千", "万", "亿" };

        if (number == 0)
        {
            return chineseDigits[0];
        }

        int index = 0;
        StringBuilder result = new StringBuilder();

        // Digits are read from the lowest one up, and each is inserted at the front with the unit
        // for its position. A negative input skips the loop and returns an empty string.
        while (number > 0)
        {
            int digit = number % 10;
            if (digit == 0)
            {
                // A zero only adds "零" when a non-zero digit is already written and the front is
                // not already "零". Trailing zeros are dropped and runs of zeros collapse. Example:
                // 105 gives "五", then "零五", then "一百零五"; 10 gives "一十".
                if (result.Length > 0 && result[0] != chineseDigits[0][0])
                {
                    result.Insert(0, chineseDigits[0]);
                }
            }
            else
            {
                result.Insert(0, chineseDigits[digit] + chineseUnits[index]);
            }
            number /= 10;
            index++;
        }

        return result.ToString();
    }

}
