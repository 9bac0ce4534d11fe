/*
 * Gives wall-clock seconds from DateTime.Now ticks, which are 100 ns each, hence the 1e-7 factor,
 * and seconds elapsed since the class initialized.
 */
using UnityEngine;

public static class SystemTime
{
    private static double _timeAtLaunch = SystemTime.time;

    public static double time
    {
        get
        {
	        double unpausedTime = System.DateTime.Now.Ticks;
	        return unpausedTime * 0.00000010000;
        }
    }

    public static double timeSinceLaunch
    {
        get
        {
            return SystemTime.time - _timeAtLaunch;
        }
    }
}
