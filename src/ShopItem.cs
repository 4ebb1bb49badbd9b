/// <summary>
/// The lobby shop's items. Ak47 is the same value as AK47: the shop pages write one spelling and
/// the purchase, upgrade and stat handlers the other, and both mean the one rifle.
/// </summary>
public enum ShopItem
{
	None,
	MP5,
	AK47,
	Ak47 = AK47,
	M14,
	UZI,
	Sniper,
	Shotgun,
	ShotgunBloky,
	Beretta,
	Glok,
	DesertEagle,
	Knife,
	Karambit,
	Hatchet,
	Katana,
	Grenade,
	Bazooka,
	AK47Mod,
	AKSU,
	M14Mod,
	MP5Mod,
	UZIMod,
	SWD
}
