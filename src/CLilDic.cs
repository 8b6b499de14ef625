/*
 * Handles the player character's physics and contacts. It is kinematic from Start and vReset, and
 * vUpdate does nothing while it is. Otherwise each vUpdate eases the velocity, tilts the body with
 * vertical speed, switches particles and reports leaving the vertical bounds as a hit, while vUp
 * sets an upward velocity of Lift. Score, pickup and obstacle contacts, by collision or trigger,
 * are routed by tag to CGameplayScreen, and the zone's collider is then disabled; CObstacle and
 * CPickupZone re-enable their child colliders on reset.
 */
using System;
using UnityEngine;

public class CLilDic : CBaseComponent
{
	public EMissileType Type;

	private CMissileData m_Data;

	public ParticleSystem IdleParticles;

	public ParticleSystem BoostParticles;

	public Animator AnimatorKJU;

	public Animator AnimatorExplosion;

	public ParticleSystem CognacParticles;

	public ParticleSystem CognacHitParticles;

	public ParticleSystem RainbowHitParticles;

	public TweenAlpha BasketBallTweener;

	public float MinY = -650f;

	public float MaxY = 900f;

	private Vector3 m_v3StartPosition = Vector3.zero;

	public float RotationDamping = 1f;

	public CMissileData Data
	{
		get
		{
			// Looked up once from the missile data table by Type and then cached.
			if (this.m_Data == null)
			{
				this.m_Data = CMissileDataManager.msr_aMissileDatas[(int)this.Type];
			}
			return this.m_Data;
		}
	}

	public float Speed
	{
		get
		{
			return this.Data.rSpeed;
		}
	}

	public float Lift
	{
		get
		{
			return this.Data.rLift;
		}
	}

	public float Drag
	{
		get
		{
			return this.Data.rDrag;
		}
	}

	public void vReset()
	{
		this._rigidbody.isKinematic = true;
		// Physics is stopped and animator triggers are cleared, so a pending tap or death trigger
		// cannot fire after the reset.
		this._rigidbody.velocity = Vector2.zero;
		this._transform.localPosition = this.m_v3StartPosition;
		this.IdleParticles.Stop();
		this.BoostParticles.Stop();
		this.AnimatorKJU.ResetTrigger("OnTap");
		this.AnimatorKJU.ResetTrigger("OnDeath");
		this.AnimatorKJU.ResetTrigger("OnIntro");
		this.AnimatorExplosion.ResetTrigger("OnDeath");
		this.AnimatorExplosion.SetTrigger("OnReset");
	}

	public void vLaunch()
	{
		this.AnimatorKJU.SetTrigger("OnIntro");
	}

	public void vUp()
	{
		this._rigidbody.velocity = new Vector2(0f, this.Lift);
		this.AnimatorKJU.SetTrigger("OnTap");
	}

	public void vDeath()
	{
		this.IdleParticles.Stop();
		this.BoostParticles.Stop();
		this.vCognac(false);
		this.vBasketBall(false);
		this.AnimatorKJU.SetTrigger("OnDeath");
		this.AnimatorExplosion.SetTrigger("OnDeath");
	}

	public void vCognac(bool p_fEnabled)
	{
		if (p_fEnabled)
		{
			if (!this.CognacParticles.isPlaying)
			{
				this.CognacParticles.Play();
			}
		}
		else if (this.CognacParticles.isPlaying)
		{
			this.CognacParticles.Stop();
		}
	}

	public void vBasketBall(bool p_fEnabled)
	{
		if (p_fEnabled)
		{
			this.BasketBallTweener.PlayForward();
		}
		else
		{
			this.BasketBallTweener.PlayReverse();
		}
	}

	public void vUpdate(float p_rDelta)
	{
		if (this._rigidbody.isKinematic)
		{
			return;
		}
		if (this._transform.localPosition.y > this.MaxY || this._transform.localPosition.y < this.MinY)
		{
			CGameplayScreen.Instance.vDictatorHit();
			return;
		}
		// Each frame the velocity moves a fraction p_rDelta of the way toward (0, 1), so a tap's
		// lift decays while gravity keeps acting.
		this._rigidbody.velocity = Vector2.Lerp(this._rigidbody.velocity, new Vector2(0f, 1f), p_rDelta);
		// Mathf.Lerp clamps t to 0..1. Rising at 20 with damping 1 and delta 0.02 gives t 0.4 and
		// -18 degrees, any t of 1 or more gives -45, and falling gives 0.
		this._rigidbody.rotation = Mathf.Lerp(0f, -45f, this._rigidbody.velocity.y * this.RotationDamping * p_rDelta);
		// Idle particles play while falling or still, and boost particles while rising.
		if (this._rigidbody.velocity.y <= 0f)
		{
			if (!this.IdleParticles.isPlaying)
			{
				this.IdleParticles.Play();
			}
			if (this.BoostParticles.isPlaying)
			{
				this.BoostParticles.Stop();
			}
		}
		else
		{
			if (this.IdleParticles.isPlaying)
			{
				this.IdleParticles.Stop();
			}
			if (!this.BoostParticles.isPlaying)
			{
				this.BoostParticles.Play();
			}
		}
	}

	private void Start()
	{
        this.m_v3StartPosition = this._transform.localPosition;
		this._rigidbody.isKinematic = true;
		// Gravity scale comes from the missile's Drag value.
		this._rigidbody.gravityScale = this.Drag;
	}

	private void OnCollisionEnter2D(Collision2D p_Hit)
	{
		switch (p_Hit.collider.tag)
		{
		case "Score":
			this.vOnHitScore(p_Hit.collider.GetComponent<CScoreZone>());
			break;
		case "Pickup":
			this.vOnHitPickup(p_Hit.collider.GetComponent<CPickupZone>());
			break;
		case "Obstacle":
			this.vOnHitObstacle();
			break;
		}
		// Disabled so that one zone scores or hurts only once per pass.
		p_Hit.collider.enabled = false;
	}

	private void OnTriggerEnter2D(Collider2D p_Other)
	{
		switch (p_Other.tag)
		{
		case "Score":
			this.vOnHitScore(p_Other.GetComponent<CScoreZone>());
			break;
		case "Pickup":
			this.vOnHitPickup(p_Other.GetComponent<CPickupZone>());
			break;
		case "Obstacle":
			this.vOnHitObstacle();
			break;
		}
		p_Other.enabled = false;
	}

	private void vOnHitScore(CScoreZone p_ScoreZone)
	{
		if (p_ScoreZone)
		{
			CGameplayScreen.Instance.vScore(p_ScoreZone.Points, p_ScoreZone.Obstacle);
		}
		else
		{
			// A Score-tagged collider without a CScoreZone counts as 1 point from an obstacle.
			CGameplayScreen.Instance.vScore(1, true);
		}
	}

	private void vOnHitPickup(CPickupZone p_PickupZone)
	{
		if (p_PickupZone)
		{
			CGlobals.InterimData.rMultiplier += p_PickupZone.MultiplierBonus;
			CGameplayScreen.Instance.vScore(p_PickupZone.Points, false);
			if (p_PickupZone.Consumable != EConsumable.Nil)
			{
				CGlobals.Profile.vIncrementConsumable(p_PickupZone.Consumable, 1);
				// A picked-up consumable is also used at once, but only when none is active.
				if (CGameplayScreen.eConsumableActive == EConsumable.Nil)
				{
					CGameplayScreen.Instance.vUseConsumable(p_PickupZone.Consumable);
				}
			}
			CGameplayScreen.Instance.ObstacleManager.vPickupDead(p_PickupZone);
		}
	}

	private void vOnHitObstacle()
	{
		// Shows a hit effect when Cognac or DoubleRainbow is active, but the hit is reported in
		// every case.
		switch (CGameplayScreen.eConsumableActive)
		{
		case EConsumable.Cognac:
			this.CognacHitParticles.Play();
			break;
		case EConsumable.DoubleRainbow:
			this.RainbowHitParticles.Play();
			break;
		}
		CGameplayScreen.Instance.vDictatorHit();
	}
}
