using System;
using UnityEngine;

public class MyInt
{
    public MyInt()
    {
    }

    /// <summary>
    /// Sets decimal digit Index (1 = ones) to Value, e.g. ChangeInt(4567, 2, 9) = 4500 + 90 + 7 =
    /// 4597.
    /// </summary>
    public static int ChangeInt(int StateInt, int Index, int Value)
    {
        int num;
        int num2 = (int)(StateInt / (int)Mathf.Pow(10f, (float)Index) * Mathf.Pow(10f, (float)Index));
        int num3 = (int)(Value * Mathf.Pow(10f, (float)(Index - 1)));
        int num4 = StateInt % ((int)Mathf.Pow(10f, (float)(Index - 1)));
        num = ((num2 + num3) + num4);
        return num;
    }

    /// <summary>
    /// Reads decimal digit Index (1 = ones), e.g. GetInt(4567, 2) = (4567 - 4500 - 7) / 10 = 6.
    /// </summary>
    public static int GetInt(int StateInt, int Index)
    {
        int num;
        try
        {
            int num2 = (int)(StateInt / (int)Mathf.Pow(10f, (float)Index) * Mathf.Pow(10f, (float)Index));
            int num3 = StateInt % ((int)Mathf.Pow(10f, (float)(Index - 1)));
            num = (StateInt - num2 - num3) / ((int)Mathf.Pow(10f, (float)(Index - 1)));
        }
        catch (Exception)
        {
            int num4 = 0;
            num = num4;
        }
        return num;
    }

    /// <summary>
    /// Returns the sign as 1, -1 or 0; NaN yields 0.
    /// </summary>
    public static int GetNegative(float State)
    {
        int num = 0;
        if (State > 0f)
        {
            num = 1;
        }
        if (State < 0f)
        {
            num = -1;
        }
        return num;
    }
}
