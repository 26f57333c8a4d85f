/*
 * One sale tier of a special pack (ShopDataSpecialPack.specialPackInfor): the store product sold
 * (an index of StringHelper.listPackageId*), the sale label and price shown when the store gives
 * none, and how long the offer stays open.
 */
using System;

[Serializable]
public class SpecialPackInfor
{
    public int packageStringIndex;
    public string percentSaleOff;
    public float newPrice;
    public int hourAvailable;
    public int minuteAvailable;
    public int secondAvailable;
}
