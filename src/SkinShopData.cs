using System;

/// <summary>
/// One skin of the lobby shop: whether the player owns it.
/// </summary>
[Serializable]
public class SkinShopData
{
	public bool Byed;
}
