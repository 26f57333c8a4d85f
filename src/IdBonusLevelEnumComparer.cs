/*
 * Compares IdBonusLevel keys by value and hashes each one by its underlying integer value.
 */
using System.Collections.Generic;

public class IdBonusLevelEnumComparer : IEqualityComparer<IdBonusLevel>
{
    public bool Equals(IdBonusLevel x, IdBonusLevel y)
    {
        return x == y;
    }

    public int GetHashCode(IdBonusLevel obj)
    {
        return (int)obj;
    }
}
