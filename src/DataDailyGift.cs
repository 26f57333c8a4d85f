/*
 * Serializable record for one daily-login reward: day, highlight flag, gift type and amount.
 */
using System;
using UnityEngine;

[Serializable]
public class DataDailyGift
{
    [Range(0, 28)]
    public int idDay;
    public bool hightlight;
    public TypeGift typeGift;
    public int quantity;
}
