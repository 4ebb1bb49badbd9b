/// <summary>
/// The shop page that is open: None when the shop is closed, OpenShop for its top level, Coins
/// for the gold page.
/// </summary>
public enum ShopCategory
{
	None,
	OpenShop,
	Coins,
	Primary,
	Secondary,
	Meele,
	Explosion,
	Skin
}
