/*
 * Equality comparer for AdsType that compares and hashes the enum's underlying integer value.
 */
using System.Collections.Generic;

public class AdsTypeEnumComparer : IEqualityComparer<AdsType>
{
    public bool Equals(AdsType x, AdsType y)
    {
        return x == y;
    }

    public int GetHashCode(AdsType obj)
    {
        return (int)obj;
    }
}
