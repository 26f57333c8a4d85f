/*
 * Compares IdNotifyInGame keys by value and hashes each one by its underlying integer value.
 */
using System.Collections.Generic;

public class IdNotifyInGameEnumComparer : IEqualityComparer<IdNotifyInGame>
{
    public bool Equals(IdNotifyInGame x, IdNotifyInGame y)
    {
        return x == y;
    }

    public int GetHashCode(IdNotifyInGame obj)
    {
        return (int)obj;
    }
}
