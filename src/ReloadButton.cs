using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reload button and the ammo label of the HUD. The clip of each gun is kept in its
/// LobbyInventory record while the gun is not in hand; melee and zombie hands never run dry.
/// </summary>
public class ReloadButton : MonoBehaviour
{
	public static ReloadButton Instance { get; private set; }

	public Text ClipText;
	public float ReloadTime = 2f;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>The record of the gun in hand, or null for a weapon without a clip.</summary>
	WeaponShopData Weapoon()
	{
		PlayerAnimation p = PlayerAnimation.Instance;
		if (!p) return null;
		if (p.RifleGO.activeSelf) return LobbyInventory.AK47Shop;
		if (p.RifleModGO.activeSelf) return LobbyInventory.AK47ModShop;
		if (p.M14GO.activeSelf) return LobbyInventory.M14Shop;
		if (p.M14ModGO.activeSelf) return LobbyInventory.M14ModShop;
		if (p.MP5GO.activeSelf) return LobbyInventory.MP5Shop;
		if (p.MP5ModGO.activeSelf) return LobbyInventory.MP5ModShop;
		if (p.UZIGO.activeSelf) return LobbyInventory.UZIShop;
		if (p.UZIModGO.activeSelf) return LobbyInventory.UZIModShop;
		if (p.AKSUGO.activeSelf) return LobbyInventory.AKSUShop;
		if (p.SWDGO.activeSelf) return LobbyInventory.SWDShop;
		if (p.SniperGO.activeSelf) return LobbyInventory.SniperShop;
		if (p.ShotgunGO.activeSelf) return LobbyInventory.ShotgunShop;
		if (p.ShotgunBlokyGO.activeSelf) return LobbyInventory.ShotgunBlokyShop;
		if (p.PistolGO.activeSelf) return LobbyInventory.BerettaShop;
		if (p.PistolGlokGO.activeSelf) return LobbyInventory.GlokShop;
		if (p.PistolDEGO.activeSelf) return LobbyInventory.DesertEagleShop;
		if (p.Bazooka.activeSelf) return LobbyInventory.BazookaShop;
		return null;
	}

	/// <summary>The button can be pressed only for a weapon that is reloaded.</summary>
	public void ShowNeedAmmoInClip()
	{
		if (GetComponent<Button>())
			GetComponent<Button>().interactable = Weapoon() != null;
	}

	public void LoadAmmo()
	{
		WeaponShopData weapoon = Weapoon();
		if (PlayerControl.Instance)
			PlayerControl.Instance.Ammo = weapoon != null ? weapoon.Ammo : 1000;
	}

	public void SaveAmmo()
	{
		WeaponShopData weapoon = Weapoon();
		if (weapoon != null && PlayerControl.Instance)
			weapoon.Ammo = PlayerControl.Instance.Ammo;
	}

	/// <summary>Clip and reserve of a gun; for blocks (not counted in Builder), grenades and gobs the count held.</summary>
	public void UpdateClip()
	{
		if (!ClipText || !PlayerControl.Instance || !PlayerAnimation.Instance)
			return;
		WeaponShopData weapoon = Weapoon();
		PlayerAnimation p = PlayerAnimation.Instance;
		if (weapoon != null)
			ClipText.text = PlayerControl.Instance.Ammo + "/" + weapoon.TotalAmmo;
		else if (p.EmptyHandGO.activeSelf && GameInfo.GameMode != "Builder")
			ClipText.text = NewInventory.Instance.GetQantityItems((ushort)(GameInfo.PlayerID == "Terror" ? 33 : 28)).ToString();
		else if (p.GrenadeGO.activeSelf)
			ClipText.text = NewInventory.Instance.GetQantityItems(124).ToString();
		else if (p.ZombieGob.activeSelf)
			ClipText.text = NewInventory.Instance.GetQantityItems(137).ToString();
		else
			ClipText.text = string.Empty;
	}

	/// <summary>The button: fills the clip from the reserve; the gun cannot fire until ReloadTime has passed.</summary>
	public void Reload()
	{
		WeaponShopData weapoon = Weapoon();
		PlayerControl player = PlayerControl.Instance;
		if (weapoon == null || !player || player.Life <= 0 || player.Ammo >= weapoon.MaxAmmo || weapoon.TotalAmmo <= 0
			|| Time.time < player.ReloadTempTime + player.ReloadTime)
			return;
		int add = Mathf.Min(weapoon.MaxAmmo - player.Ammo, weapoon.TotalAmmo);
		weapoon.TotalAmmo -= add;
		player.Ammo += add;
		weapoon.Ammo = player.Ammo;
		player.ReloadTime = ReloadTime;
		player.ReloadTempTime = Time.time;
		if (ZoomButton.Instance)
			ZoomButton.Instance.ZoomOut();
		PlayerAnimation.Instance.Reload();
		PlayerAudio.Instance.Reload();
		PhotonServer.Instance.SendAnimationToAllEnemies("Reload");
	}
}
