// Stand-in for the UnbiasedTime plugin: the machine's clock plus an offset that the host may move,
// as a player would move the device clock.
using System;

public class UnbiasedTime
{
    public static readonly UnbiasedTime Instance = new UnbiasedTime();
    public TimeSpan deviceOffset;

    public DateTime Now()
    {
        return DateTime.Now + deviceOffset;
    }
}
