// Stand-in for the UnbiasedTime plugin: the current date and time, here the machine's clock.
using System;

public class UnbiasedTime
{
    private static UnbiasedTime instance;

    public static UnbiasedTime Instance
    {
        get
        {
            if (instance == null)
                instance = new UnbiasedTime();
            return instance;
        }
    }

    public DateTime Now
    {
        get { return DateTime.Now; }
    }
}
