/*
 * Shortens prices with a K or M suffix, keeping at most two decimals.
 */
using System;
using UnityEngine;
using Object = System.Object;

// ReSharper disable once CheckNamespace
public class Utils
{
    public static string FormatPrice(long price)
    {
        string priceStr = price.ToString();
        if (price >= 1000000)
        {
            float num = price/1000000.0f;
            // 1234567 becomes 1.234567, rounds to 1.23 and prints 1.23M. 999999 prints 1000K,
            // because only the M branch checks for a million.
            priceStr = Mathf.Round(num*100f)/100f + "M";
        }
        else if (price >= 1000)
        {
            float num = price/1000.0f;
            priceStr = Mathf.Round(num*100f)/100f + "K";
        }
        return priceStr;
    }
}
