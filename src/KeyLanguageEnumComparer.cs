/*
 * Compares Language keys by member and hashes each one by its number.
 */
using System.Collections.Generic;

public class KeyLanguageEnumComparer : IEqualityComparer<Language>
{
    public bool Equals(Language x, Language y)
    {
        return x == y;
    }

    public int GetHashCode(Language obj)
    {
        return (int)obj;
    }
}
