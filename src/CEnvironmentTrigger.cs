/*
 * Watches a transform's local x. It plays the in tween when x crosses TriggerInX going up, and the
 * out tween when x then crosses TriggerOutX; vReset hides a shown tween and rearms detection.
 */
using UnityEngine;

public class CEnvironmentTrigger : MonoBehaviour
{
	public Transform TransformToCheck;

	public float TriggerInX;

	public float TriggerOutX = 1000f;

	public UIPlayTween TriggerIn;

	public UIPlayTween TriggerOut;

	private float m_rPrevX;

	private float m_rStartX;

	private bool m_fTriggered;

	private void Start()
	{
		this.m_rPrevX = this.TransformToCheck.localPosition.x;
		this.m_rStartX = this.m_rPrevX;
		this.TriggerIn.resetOnPlay = true;
		this.TriggerOut.resetOnPlay = true;
	}

	private void Update()
	{
		// Edge test: a previous x of 90, a current x of 110 and a TriggerInX of 100 fire once, and
		// staying past 100 fires nothing more.
		if (this.TransformToCheck.localPosition.x >= this.TriggerInX && this.m_rPrevX < this.TriggerInX)
		{
			Debug.Log("show tween");
			this.TriggerIn.Play(true);
			this.m_fTriggered = true;
		}
		if (this.TransformToCheck.localPosition.x >= this.TriggerOutX && this.m_rPrevX < this.TriggerOutX && this.m_fTriggered)
		{
			Debug.Log("hide tween");
			this.TriggerOut.Play(true);
			this.m_fTriggered = false;
		}
		this.m_rPrevX = this.TransformToCheck.localPosition.x;
	}

	public void vReset()
	{
		if (this.m_fTriggered)
		{
			this.TriggerOut.Play(true);
			this.m_fTriggered = false;
		}
		// Rearms both crossing tests for the next run.
		this.m_rPrevX = this.m_rStartX;
	}
}
