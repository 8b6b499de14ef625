/*
 * Scrolls a row of sprites along x and moves each one to the back of the row once it passes one
 * sprite width; the layout and start positions are set up lazily on the first update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEnvironmentSlider : CBaseComponent
{
	public float Speed = 10f;

	public List<UI2DSprite> Sprites = new List<UI2DSprite>(2);

	private float m_rOutsideBound;

	private List<Vector3> m_lstV3StartPos = new List<Vector3>();

	private bool m_fNeedsToUpdate = true;

	public void vUpdate(float p_rDelta)
	{
		if (this.m_fNeedsToUpdate)
		{
			this.vForceFix();
		}
		for (int i = 0; i < this.Sprites.Count; i++)
		{
			this.Sprites[i].cachedTransform.Translate(this.Speed * p_rDelta, 0f, 0f, Space.Self);
			if (this.Sprites[i].cachedTransform.localPosition.x > this.m_rOutsideBound)
			{
				// Moves the sprite back by the whole row: with width 1024 and two sprites, x 1030
				// becomes 1030 - 2048 = -1018.
				this.Sprites[i].cachedTransform.localPosition = new Vector3(this.Sprites[i].cachedTransform.localPosition.x - this.m_rOutsideBound * this.Sprites.Count, 0f, 0f);
			}
		}
	}

	public void vReset()
	{
		// Start positions exist only after the first vUpdate, so before that there is nothing to
		// restore.
		if (this.m_lstV3StartPos.Count != this.Sprites.Count)
		{
			return;
		}
		for (int i = 0; i < this.Sprites.Count; i++)
		{
			this.Sprites[i].cachedTransform.localPosition = this.m_lstV3StartPos[i];
		}
	}

	private void vForceFix()
	{
		// Needs at least one sprite, and every sprite is treated as having this one's width.
		this.m_rOutsideBound = this.Sprites[0].width;
		for (int i = 1; i < this.Sprites.Count; i++)
		{
			this.Sprites[i].cachedTransform.localPosition = new Vector3(this.Sprites[i - 1].cachedTransform.localPosition.x - this.m_rOutsideBound, 0f, 0f);
		}
		for (int j = 0; j < this.Sprites.Count; j++)
		{
			this.m_lstV3StartPos.Add(this.Sprites[j].cachedTransform.localPosition);
		}
		this.m_fNeedsToUpdate = false;
	}

	private void Start()
	{
		this.m_fNeedsToUpdate = true;
	}
}
