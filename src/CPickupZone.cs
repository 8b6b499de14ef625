/*
 * A moving pickup built on CScoreZone. vReset re-enables its colliders, puts it at a random height
 * and shows its points, its multiplier or its consumable icon; vUpdate moves it and returns it to
 * the manager past DespawnX.
 */
using UnityEngine;

public class CPickupZone : CScoreZone
{
	public float MultiplierBonus;

	public UILabel Label;

	public UISprite Sprite;

	public EConsumable Consumable = EConsumable.Nil;

	public float Speed = 10f;

	public float DespawnX = 750f;

	public float SpawnFrequency = 1f;

	public float MinY = -150f;

	public float MaxY = 450f;

	public void vReset()
	{
		Collider2D[] t_aColliders = GetComponentsInChildren<Collider2D>();
		for (int i = 0; i < t_aColliders.Length; i++)
		{
			t_aColliders[i].enabled = true;
		}
		this._transform.localPosition = new Vector3(this._transform.localPosition.x, CRandomizer.rRandomInRange(this.MinY, this.MaxY), 0f);
		if (this.Label)
		{
			// Points take priority over the multiplier: Points 0 with MultiplierBonus 0.5 shows
			// x0.5, and both at zero hides the label.
			if (this.Points > 0)
			{
				this.Label.text = "+" + this.Points;
				this.Label.enabled = true;
			}
			else if (this.MultiplierBonus > 0f)
			{
				this.Label.text = "x" + this.MultiplierBonus;
				this.Label.enabled = true;
			}
			else
			{
				this.Label.enabled = false;
			}
		}
		if (this.Sprite)
		{
			if (this.Consumable != EConsumable.Nil)
			{
				// The icon name comes from the consumable data table, indexed by the enum value.
				this.Sprite.spriteName = CConsumableDataManager.msr_aConsumableDatas[(int)this.Consumable].strIconID;
				this.Sprite.enabled = true;
			}
			else
			{
				this.Sprite.enabled = false;
			}
		}
	}

	public void vUpdate(float p_rDelta)
	{
		this._transform.Translate(this.Speed * p_rDelta, 0f, 0f, Space.Self);
		if (this._transform.localPosition.x > this.DespawnX)
		{
			CGameplayScreen.Instance.ObstacleManager.vPickupDead(this);
		}
	}
}
