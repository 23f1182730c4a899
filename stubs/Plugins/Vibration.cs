// Stand-in for the vibration plug-in: its native part cannot be had here, and there is no
// vibrator, so each call only logs its pattern.
using UnityEngine;

public static class Vibration
{
    public static void VibratePeek()
    {
        Debug.Log("[vibration] peek");
    }

    public static void VibratePop()
    {
        Debug.Log("[vibration] pop");
    }

    public static void VibrateNope()
    {
        Debug.Log("[vibration] nope");
    }

    public static void Vibrate()
    {
        Debug.Log("[vibration] vibrate");
    }
}
