/*
 * Small parsing helpers: ParseEnum turns a member name, such as a language name or a block type
 * token, into the enum value.
 */
using System;

public static class MzU
{
    public static T ParseEnum<T>(string value) where T : struct
    {
        return (T)Enum.Parse(typeof(T), value);
    }
}
