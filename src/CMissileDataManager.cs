using UnityEngine;

public class CMissileDataManager
{
	/// <summary>
	/// Index 0 is the starting missile, and the unlockable one is hidden from the shop with cost 0;
	/// indices may be stored elsewhere, so append rather than reorder.
	/// </summary>
	public static readonly CMissileData[] msr_aMissileDatas = new CMissileData[]
	{
		//Start is what they get when they start a new game so no cost
		new CMissileData("miss_Taepodong3_name", "miss_Taepodong3_desc", "miss_Taepodong3_icon", 0, 1.0f, 1.5f, 0.5f, 1.0f, true),

		//Shop entries
		new CMissileData("miss_Taepodong8_name", "miss_Taepodong8_desc", "miss_Taepodong8_icon", 200, 1.5f, 1.4f, 0.6f, 1.5f, true), //Taepodong 8
		new CMissileData("miss_GolfClub_name", "miss_GolfClub_desc", "miss_GolfClub_icon", 4500, 2.0f, 1.0f, 0.5f, 2.0f, true), //Shortest drive ever
		new CMissileData("miss_GiantRabbit_name", "miss_GiantRabbit_desc", "miss_GiantRabbit_icon", 25000, 3.0f, 1.0f, 0.4f, 3.0f, true), //Holy crap the rabbit!

		//Unicorn is unlockable so cost is 0 and no show
		new CMissileData("miss_Unicorn_name", "miss_Unicorn_desc", "miss_Unicorn_icon", 0, 3.3f, 1.2f, 0.5f, 3.0f, false) //Unicorn! The unicorning begins!
	};
}
