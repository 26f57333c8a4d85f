// Stand-in for the FastString helper: a reusable string builder whose Append calls chain.
using System.Text;

public class FastString
{
    private readonly StringBuilder builder;

    public FastString(int initialCapacity)
    {
        builder = new StringBuilder(initialCapacity);
    }

    public FastString Clear()
    {
        builder.Length = 0;
        return this;
    }

    public FastString Append(string value)
    {
        builder.Append(value);
        return this;
    }

    public FastString Append(int value)
    {
        builder.Append(value);
        return this;
    }

    public FastString Append(long value)
    {
        builder.Append(value);
        return this;
    }

    public override string ToString()
    {
        return builder.ToString();
    }
}
