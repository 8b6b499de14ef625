/*
 * Describes one missile type: localization keys, shop cost, flight tuning values and score
 * multiplier, all set once by the constructor.
 */
using UnityEngine;

public class CMissileData
{
	public string strNameID { get; private set; }
	public string strDescID { get; private set; }
	public string strIconID { get; private set; }

	public int unCost { get; private set; }
	
	//Physics
	public float rSpeed { get; private set;} //Added forward force
	public float rLift { get; private set;} //Bonus rotation
	public float rDrag { get; private set;} //Delay in leveling wings
	
	/// <summary>
	/// Scales the score earned with this missile; the missile table uses values from 1.0 to 3.0.
	/// </summary>
	public float rScoreMultiplier { get; private set; }
	/// <summary>
	/// False keeps the missile out of the shop, as for the unlockable unicorn entry in the missile
	/// table.
	/// </summary>
	public bool fShowInShop { get; private set; }
	
	public string strGetName() { return Localization.Get( strNameID ); }
	public string strGetNameK() { return Localization.Get( strNameID + "_k" ); }
	public string strGetDesc() { return Localization.Get( strDescID ); }

	/// <summary>
	/// Initializes a new instance of the <see cref="CMissileData"/> class.
	/// </summary>
	public CMissileData( string p_strNameID, string p_strDescID, string p_strIconID, int p_unCost, float p_rSpeed, float p_rLift, float p_rDrag, float p_rScore, bool p_fShowInShop )
	{
		strNameID = p_strNameID;
		strDescID = p_strDescID;
		strIconID = p_strIconID;

		unCost = p_unCost;
		
		rSpeed = p_rSpeed;
		rLift = p_rLift;
		rDrag = p_rDrag;
		
		rScoreMultiplier = p_rScore;
		
		fShowInShop = p_fShowInShop;
	}
}
