/*
 * Public tuning values for an FPS display, plus a static flag that always returns false.
 */
using UnityEngine;

public class CHUDFPS : MonoBehaviour {
	public float UpdateInterval = 0.1f;
	public int AverageOver = 100;
	public float LowLimitFPS = 40;

    public static bool fFakePurchases { get { return false; } }
}
