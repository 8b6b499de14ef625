/*
 * Loads the scene named by NextScene as soon as this component starts.
 */
using UnityEngine;

public class CSplashScreen : CBaseComponent
{
	public string NextScene = "scn_MainMenu";

	private void Start()
	{
		UnityEngine.Application.LoadLevel(this.NextScene);
	}
}
