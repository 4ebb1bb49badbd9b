/// <summary>
/// Set when a rewarded video was watched to the end (Advertiser); LobbyShop pays the prize and
/// clears it.
/// </summary>
public static class GameControllerExample
{
	public static bool GetPrizeB;
}
