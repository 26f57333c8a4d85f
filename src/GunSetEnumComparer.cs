/*
 * Compares IndexGunSet keys by value and hashes each by its underlying integer.
 */
using System.Collections.Generic;

public class GunSetEnumComparer : IEqualityComparer<IndexGunSet>
{
    public bool Equals(IndexGunSet x, IndexGunSet y)
    {
        return x == y;
    }

    public int GetHashCode(IndexGunSet obj)
    {
        return (int)obj;
    }
}
