/// <summary>
/// Holds the points and obstacle flag that CLilDic passes to scoring on contact.
/// </summary>
public class CScoreZone : CBaseComponent
{
	public bool Obstacle = true;

	public int Points = 1;
}
