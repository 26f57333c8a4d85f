/*
 * Index into StringHelper.listPackageIdNonConsumable ("piggyupgrade01", "piggyupgrade02").
 */
public enum PiggyInappIndex
{
    pack_01 = 4,
    pack_02 = 5
}
