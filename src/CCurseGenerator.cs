/*
 * Shows a random localized curse in either the upper or the lower label pair, chosen by the
 * Dictator's height, and later hides that same pair; vHideCurse relies on the choice that
 * vShowCurse stored.
 */
using UnityEngine;

public class CCurseGenerator : CBaseComponent
{
	public UILabel CurseLabelK;

	public UILabel CurseLabel;

	public UITweener CurseTweener;

	public UILabel CurseLabelLowerK;

	public UILabel CurseLabelLower;

	public UITweener CurseTweenerLower;

	public float UpperThreshold = 100f;

	public bool LockRotation = true;

	private bool m_fLower;

	/// <summary>
	/// Shared by every instance and kept between runs, since it is static.
	/// </summary>
	private static int[] ms_aUseCount = new int[16];

	public void vShowCurse()
	{
		int t_nCurse;
		// Rejection draw, for example: index 3 starts at 0, is accepted at -1 and raised to 4.
		// Later draws of it give 3, 2 and 1 and are retried, and the next draw gives 0 and is
		// accepted.
		do
		{
			t_nCurse = CRandomizer.nRandomInRange(0, 15);
			CCurseGenerator.ms_aUseCount[t_nCurse]--;
		}
		while (CCurseGenerator.ms_aUseCount[t_nCurse] > 0);
		CCurseGenerator.ms_aUseCount[t_nCurse] += 5;
		string t_strKey = "kju_explosion_" + (t_nCurse + 1).ToString("D2");
		// Remembered so that vHideCurse reverses the tweener that was played.
		this.m_fLower = (CGameplayScreen.Dictator._transform.localPosition.y > this.UpperThreshold);
		if (!this.m_fLower)
		{
			if (this.LockRotation)
			{
				this.CurseLabelK.cachedTransform.rotation = Quaternion.identity;
			}
			this.CurseLabelK.text = Localization.Get(t_strKey + "_k");
			this.CurseLabel.text = "( " + Localization.Get(t_strKey) + " )";
			this.CurseTweener.PlayForward();
		}
		else
		{
			if (this.LockRotation)
			{
				this.CurseLabelLowerK.cachedTransform.rotation = Quaternion.identity;
			}
			this.CurseLabelLowerK.text = Localization.Get(t_strKey + "_k");
			this.CurseLabelLower.text = "( " + Localization.Get(t_strKey) + " )";
			this.CurseTweenerLower.PlayForward();
		}
	}

	public void vHideCurse()
	{
		if (!this.m_fLower)
		{
			this.CurseTweener.PlayReverse();
		}
		else
		{
			this.CurseTweenerLower.PlayReverse();
		}
	}
}
