/// <summary>
/// The shop page that is open: None when the shop is closed, OpenShop for its top level.
/// </summary>
public enum ShopCategory
{
	None,
	OpenShop,
	Primary,
	Secondary,
	Meele,
	Explosion,
	Skin
}
