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
		// Height tweens are rewound and heights set back to from, so a reused obstacle starts
		// closed.
		TweenHeight[] componentsInChildren = base.GetComponentsInChildren<TweenHeight>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			TweenHeight tweenHeight = componentsInChildren[i];
			tweenHeight.ResetToBeginning();
			tweenHeight.cachedWidget.height = tweenHeight.from;
			tweenHeight.enabled = true;
		}
		Collider2D[] componentsInChildren2 = base.GetComponentsInChildren<Collider2D>();
		for (int j = 0; j < componentsInChildren2.Length; j++)
		{
			Collider2D collider2D = componentsInChildren2[j];
			collider2D.enabled = true;
		}
		if (this.Tweener)
		{
			// The gap target scales with the screen. For example, 400 times 1.5 gives 600.
			this.Tweener.to = Mathf.RoundToInt((float)this.ScoreZoneSize * CGameplayScreen.rWidthMultiplier);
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
			// Removes this obstacle from the manager's list during its backward loop, which is why
			// that loop runs from the end.
			CGameplayScreen.Instance.ObstacleManager.vObstacleDead(this);
		}
	}
}
