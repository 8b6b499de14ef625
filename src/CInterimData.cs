/*
 * Holds per-run counters and modifiers for the current session; vClearData zeroes the counters and
 * restores rMoneyEarned to 1.
 */
using UnityEngine;

public class CInterimData {

    /////////////////
    // Member Data //
    /////////////////
    public int unObstacles;
    public int unScore;
    public float rDistance;
    public float rMoneyEarned = 1.0f;
    public float rMultiplier = 1.0f;
    public CGameplayScreen.EGameMode eGameMode = CGameplayScreen.EGameMode.Nil;

    /////////////
    // Methods //
    /////////////

    public void vClearData()
    {
        // rMultiplier and eGameMode keep their values across a clear.
        unObstacles = 0;
        unScore = 0;
        rDistance = 0;
        rMoneyEarned = 1.0f;
    }
}
