/*
 * Pools obstacles and pickups, with each idle object held as an entry in a CLTTable. Spawning
 * takes the table's first result, removes that entry and lists the object as active. Despawning
 * deactivates the object, moves it to SpawnX and puts a new entry back. vUpdate runs the spawn
 * timers, then updates every active object, and an object may despawn itself during its own
 * update.
 */
using System.Collections.Generic;
using UnityEngine;

public class CObstacleManager : CBaseComponent
{
	public List<CObstacle> Obstacles = new List<CObstacle>();

	public List<CPickupZone> Pickups = new List<CPickupZone>();

	public float ObstacleTimeMin = 5f;

	public float ObstacleTimeMax = 5f;

	public float SpawnX = -750f;

	public float PickupMinDistance = 50f;

	public float PickupProbability = 5f;

	public bool SpawnPickups = true;

	private float m_rTimer;

	private float m_rTimerPickup;

	private List<CObstacle> m_lstObstacles = new List<CObstacle>();

	private List<CPickupZone> m_lstPickups = new List<CPickupZone>();

	private CLTTable m_ltObstacles = new CLTTable();

	private CLTTable m_ltPickups = new CLTTable();

	private void Start()
	{
		for (int i = 0; i < this.Obstacles.Count; i++)
		{
			this.m_ltObstacles.vAddEntry(new CLTValue<CObstacle>(this.Obstacles[i], this.Obstacles[i].SpawnFrequency, false, false, true));
		}
		this.m_ltObstacles.Count = 1;
		for (int j = 0; j < this.Pickups.Count; j++)
		{
			this.m_ltPickups.vAddEntry(new CLTValue<CPickupZone>(this.Pickups[j], this.Pickups[j].SpawnFrequency, false, false, true));
		}
		this.m_ltPickups.Count = 1;
	}

	public void vReset()
	{
		// Despawning removes the object from the list, so this loop drains it; a timer of 0 makes
		// the next vUpdate spawn an obstacle at once.
		while (this.m_lstObstacles.Count != 0)
		{
			this.vDespawnObstacle(this.m_lstObstacles[0]);
		}
		while (this.m_lstPickups.Count != 0)
		{
			this.vDespawnPickup(this.m_lstPickups[0]);
		}
		this.m_rTimer = 0f;
	}

	public void vUpdate(float p_rDelta)
	{
		this.m_rTimer -= p_rDelta;
		if (this.m_rTimer <= 0f)
		{
			// The next interval is drawn between the min and max, for example 3 to 7 seconds.
			this.m_rTimer = CRandomizer.rRandomInRange(this.ObstacleTimeMin, this.ObstacleTimeMax);
			this.vSpawnObstacle();
			// A pickup is scheduled only if none is pending, the run has reached
			// PickupMinDistance, and a 0-100 roll is within PickupProbability; a value of 5 means
			// about a 5% chance.
			if (this.m_rTimerPickup <= 0f && CGlobals.InterimData.rDistance >= this.PickupMinDistance && CRandomizer.rRandomInRange(0f, 100f) <= this.PickupProbability)
			{
				// The delay is 40-60% of the new obstacle interval, so a 5 second interval puts
				// the pickup 2 to 3 seconds out, between obstacles.
				this.m_rTimerPickup = this.m_rTimer * CRandomizer.rRandomInRange(0.4f, 0.6f);
			}
		}
		// With SpawnPickups off, a scheduled pickup waits and does not count down.
		if (this.m_rTimerPickup > 0f && this.SpawnPickups)
		{
			this.m_rTimerPickup -= p_rDelta;
			if (this.m_rTimerPickup <= 0f)
			{
				this.vSpawnPickup();
			}
		}
		// Iterates backward because an update can remove the current object from the list.
		for (int i = this.m_lstObstacles.Count - 1; i >= 0; i--)
		{
			this.m_lstObstacles[i].vUpdate(p_rDelta);
		}
		for (int j = this.m_lstPickups.Count - 1; j >= 0; j--)
		{
			this.m_lstPickups[j].vUpdate(p_rDelta);
		}
	}

	public void vObstacleDead(CObstacle p_Obstacle)
	{
		this.vDespawnObstacle(p_Obstacle);
	}

	private void vSpawnObstacle()
	{
		ILTObject t_Entry = this.m_ltObstacles.Results[0];
		CObstacle t_Obstacle = (t_Entry as CLTValue<CObstacle>).Value;
		t_Obstacle._transform.localPosition = new Vector3(this.SpawnX, 0f, 0f);
		t_Obstacle._gameobject.name = "Obstacle " + CTools.EOLNumber;
		t_Obstacle._gameobject.SetActive(true);
		t_Obstacle.vReset();
		// The entry leaves the table while the obstacle is active, so it cannot be drawn twice.
		this.m_ltObstacles.vRemoveEntry(t_Entry);
		this.m_lstObstacles.Add(t_Obstacle);
	}

	private void vDespawnObstacle(CObstacle p_Obstacle)
	{
		p_Obstacle._gameobject.SetActive(false);
		p_Obstacle._transform.localPosition = new Vector3(this.SpawnX, 0f, 0f);
		this.m_lstObstacles.Remove(p_Obstacle);
		this.m_ltObstacles.vAddEntry(new CLTValue<CObstacle>(p_Obstacle, p_Obstacle.SpawnFrequency, false, false, true));
	}

	public void vPickupDead(CPickupZone p_Pickup)
	{
		this.vDespawnPickup(p_Pickup);
	}

	private void vSpawnPickup()
	{
		ILTObject t_Entry = this.m_ltPickups.Results[0];
		CPickupZone t_Pickup = (t_Entry as CLTValue<CPickupZone>).Value;
		t_Pickup._transform.localPosition = new Vector3(this.SpawnX, 0f, 0f);
		t_Pickup._gameobject.name = "Pickup " + CTools.EOLNumber;
		t_Pickup._gameobject.SetActive(true);
		t_Pickup.vReset();
		this.m_ltPickups.vRemoveEntry(t_Entry);
		this.m_lstPickups.Add(t_Pickup);
	}

	private void vDespawnPickup(CPickupZone p_Pickup)
	{
		p_Pickup._gameobject.SetActive(false);
		p_Pickup._transform.localPosition = new Vector3(this.SpawnX, 0f, 0f);
		this.m_lstPickups.Remove(p_Pickup);
		this.m_ltPickups.vAddEntry(new CLTValue<CPickupZone>(p_Pickup, p_Pickup.SpawnFrequency, false, false, true));
	}
}
