/*
 * Treats an int as decimal digits, Index 1 being the ones place, to read or overwrite one digit;
 * also gives a float's sign as -1, 0 or 1.
 */
using System;
using UnityEngine;

public class MyInt
{
    public MyInt()
    {
    }

    public static int ChangeInt(int StateInt, int Index, int Value)
    {
        // Example: ChangeInt(5372, 2, 9) keeps upper 5300 and lower 2, adds 90, returning 5392.
        int upper = (int)(StateInt / (int)Mathf.Pow(10f, Index) * Mathf.Pow(10f, Index));
        int digit = (int)(Value * Mathf.Pow(10f, Index - 1));
        int lower = StateInt % (int)Mathf.Pow(10f, Index - 1);
        return upper + digit + lower;
    }

    public static int GetInt(int StateInt, int Index)
    {
        try
        {
            int upper = (int)(StateInt / (int)Mathf.Pow(10f, Index) * Mathf.Pow(10f, Index));
            int lower = StateInt % (int)Mathf.Pow(10f, Index - 1);
            return (StateInt - upper - lower) / (int)Mathf.Pow(10f, Index - 1);
        }
        catch (Exception)
        {
            // Index 0 makes a divisor zero, landing here.
            return 0;
        }
    }

    public static int GetNegative(float State)
    {
        int sign = 0;
        if (State > 0f)
        {
            sign = 1;
        }
        if (State < 0f)
        {
            sign = -1;
        }
        return sign;
    }
}
