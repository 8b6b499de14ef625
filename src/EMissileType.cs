/// <summary>
/// Missile types, in the order of CMissileDataManager.msr_aMissileDatas and CGameplayScreen.Dictators.
/// </summary>
public enum EMissileType
{
    Nil = -1,
    Taepodong3,
    Taepodong8,
    GolfClub,
    GiantRabbit,
    Unicorn,
    Max
}
