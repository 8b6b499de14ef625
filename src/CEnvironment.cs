/*
 * Drives the scrolling background: vUpdate passes the frame delta to each slider, and vReset
 * rewinds every environment trigger found in the scene, not just its own children, before it
 * restores the sliders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEnvironment : CBaseComponent
{
	public List<CEnvironmentSlider> Sliders = new List<CEnvironmentSlider>();

	public void vUpdate(float p_rDelta)
	{
		for (int i = 0; i < this.Sliders.Count; i++)
		{
			this.Sliders[i].vUpdate(p_rDelta);
		}
	}

	public void vReset()
	{
		CEnvironmentTrigger[] t_aTriggers = UnityEngine.Object.FindObjectsOfType<CEnvironmentTrigger>();
		for (int i = 0; i < t_aTriggers.Length; i++)
		{
			t_aTriggers[i].vReset();
		}
		for (int j = 0; j < this.Sliders.Count; j++)
		{
			this.Sliders[j].vReset();
		}
	}
}
