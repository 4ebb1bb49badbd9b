/// <summary>
/// Player skins in the order the skin window cycles them. The number is what is saved ("SelectedSkin")
/// and sent in RPCs, so the order must not change. Soldier is free.
/// </summary>
public enum PlayerSkin
{
	Soldier,
	Ranger,
	SoldierGirl,
	Sniper,
	Specnaz,
	Pool,
	Mortal,
	Anime
}
