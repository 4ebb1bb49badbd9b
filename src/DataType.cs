/// <summary>
/// A profile statistic that PShop.AddToUserData adds to.
/// </summary>
public enum DataType
{
	Level,
	KillsTotal,
	HeadShots,
	DeathTotal,
	TotalRounds,
	Experience
}
