/*
 * A scrolling obstacle from the manager's pool. vReset restores its child height tweens and
 * colliders, then sizes and places the score gap; vUpdate moves it until it passes DespawnX and
 * hands it back.
 */
using UnityEngine;

public class CObstacle : CBaseComponent
{
	public TweenHeight Tweener;

	public UIWidget ScoreZone;

	public float Speed = 10f;

	public float DespawnX = 750f;

	public float SpawnFrequency = 1f;

	public float ScoreZoneSize = 400f;

	public float MinY = -150f;

	public float MaxY = 450f;

	public void vReset()
	{
		TweenHeight[] t_aTweeners = GetComponentsInChildren<TweenHeight>();
		for (int i = 0; i < t_aTweeners.Length; i++)
		{
			TweenHeight t_Tweener = t_aTweeners[i];
			t_Tweener.ResetToBeginning();
			t_Tweener.cachedWidget.height = t_Tweener.from;
			t_Tweener.enabled = true;
		}
		Collider2D[] t_aColliders = GetComponentsInChildren<Collider2D>();
		for (int j = 0; j < t_aColliders.Length; j++)
		{
			// Colliders are re-enabled because CLilDic disables each one it touches.
			t_aColliders[j].enabled = true;
		}
		if (this.Tweener)
		{
			// The gap height scales by rWidthMultiplier: 400 times 1.25 gives 500.
			this.Tweener.to = Mathf.RoundToInt(this.ScoreZoneSize * CGameplayScreen.rWidthMultiplier);
			this.Tweener.PlayForward();
		}
		if (this.ScoreZone)
		{
            this.ScoreZone.cachedTransform.localPosition = new Vector3(0f, CRandomizer.rRandomInRange(this.MinY, this.MaxY), 0f);
		}
	}

	public void vUpdate(float p_rDelta)
	{
		this._transform.Translate(this.Speed * p_rDelta, 0f, 0f, Space.Self);
		if (this._transform.localPosition.x > this.DespawnX)
		{
			CGameplayScreen.Instance.ObstacleManager.vObstacleDead(this);
		}
	}
}
