/*
 * Holds no state; the constructor just runs Init, which does nothing.
 */
using ProtocolCs;

public class ActivityManager
{
    public void Init()
    {
    }

    public ActivityManager()
    {
        Init( );
    }
}
