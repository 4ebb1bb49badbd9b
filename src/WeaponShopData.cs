using System;

/// <summary>
/// One weapon of the lobby shop: its price and unlock level, whether it is owned and equipped, its
/// upgrade level and the stats it gives the player. Level 0 means not owned. Weight is the base of
/// the upgrade prices.
/// </summary>
[Serializable]
public class WeaponShopData
{
	public int Price;
	public int UnlockOnLev;
	public int Level;
	public bool Byed;
	public bool Selected;
	public float Damage;
	public float FireRate;
	public float Accuracy;
	public float MinAccuracy;
	public float Range;
	public int Weight;
	public int MaxAmmo;
	public int TotalAmmoConst;
	public int TotalAmmo;
	public int Ammo;

	public WeaponShopData(int price, int unlockOnLev, float damage, float fireRate, float accuracy, float minAccuracy, float range, int weight, int maxAmmo, int totalAmmoConst)
	{
		Price = price;
		UnlockOnLev = unlockOnLev;
		Damage = damage;
		FireRate = fireRate;
		Accuracy = accuracy;
		MinAccuracy = minAccuracy;
		Range = range;
		Weight = weight;
		MaxAmmo = maxAmmo;
		TotalAmmoConst = totalAmmoConst;
	}
}
