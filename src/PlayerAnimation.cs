/*
 * Drives the local player's first-person weapon model. It keeps one weapon GameObject active at a
 * time, copies that weapon's stats from LobbyInventory into PlayerControl, and forwards fire,
 * reload, zoom and walk-speed events to the active model's Animator. Awake applies the body skin,
 * switches every weapon model off and shows the primary one. The Show methods only switch a model
 * on, so they expect the others to be off already, as Awake and DisableSelectedWeapoon leave them.
 * The active weapon is found by testing activeSelf in a fixed order, and the current Animation
 * name is broadcast through PhotonServer. Firing spawns short-lived bullet and flash effects at
 * muzzle objects; thrown or launched projectiles are spawned locally and their coordinates are
 * sent to other players.
 */
using System;
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
	/// <summary>
	/// Name of the animation set for the active weapon. ApplyParametersForSelectedWeapoon and
	/// HideSelectedWeapoons overwrite it and send it to other players through
	/// PhotonServer.SendAnimationToAllEnemies. HideSelectedWeapoons resets it to its start value,
	/// "Idle".
	/// </summary>
	public string Animation = "Idle";

	/// <summary>
	/// Material that ChangeSkinToContra assigns to every renderer in AllWillyObjects.
	/// </summary>
	public Material Counter;

	public Material Zombie;

	public Material ZombiePapa;

	/// <summary>
	/// Prefab that Fire spawns at the active weapon's muzzle for each shot and destroys 0.2 seconds
	/// later.
	/// </summary>
	public GameObject Bullet;

	/// <summary>
	/// Muzzle-flash prefabs. Fire only tests element 0 for null but spawns element 1 or 2, so the
	/// array needs at least two entries for the pistols, UZI and MP5, and three for the rifles,
	/// sniper, SWD and shotguns.
	/// </summary>
	public GameObject[] Flashes;

	/// <summary>
	/// Skinned renderers of the player body. Awake gives them the skin material and
	/// ChangeSkinToContra swaps it; only Awake skips null entries.
	/// </summary>
	public SkinnedMeshRenderer[] AllWillyObjects;

	/// <summary>
	/// Plain mesh renderers that Awake skins the same way as AllWillyObjects.
	/// </summary>
	public MeshRenderer[] OtherWillyObjects;

	public GameObject Bang;

	public GameObject BigBang;

	/// <summary>
	/// Weapon model objects. Each one needs an Animator, because the trigger, bool and float calls
	/// below fetch it with GetComponent on every use and call it without a check. An active model
	/// with no Animator therefore throws.
	/// </summary>
	public GameObject PistolGO;

	public GameObject PistolGlokGO;

	public GameObject PistolDEGO;

	public GameObject RifleGO;

	public GameObject RifleModGO;

	public GameObject M14GO;

	public GameObject M14ModGO;

	public GameObject ShotgunGO;

	public GameObject ShotgunBlokyGO;

	public GameObject SniperGO;

	public GameObject SniperZoomButton;

	public GameObject MP5GO;

	public GameObject MP5ModGO;

	public GameObject HatchetGO;

	public GameObject NewHatchetGO;

	public GameObject GrenadeGO;

	/// <summary>
	/// Grenade prefab spawned by ThrowGrenade; it must carry a Rigidbody and a Grenade component.
	/// </summary>
	public GameObject GrenadeForLaunch;

	/// <summary>
	/// Rocket prefab spawned by LaunchRocket; it also needs a Rigidbody and a Grenade component.
	/// </summary>
	public GameObject RocketForLaunch;

	public GameObject EmptyHandGO;

	public GameObject UZIGO;

	public GameObject UZIModGO;

	public GameObject Bazooka;

	public GameObject Katana;

	public GameObject KarambitGO;

	public GameObject ZombieHandsGO;

	public GameObject ZombieGob;

	/// <summary>
	/// Projectile spawned by GobF; it needs a Rigidbody and a Gob component.
	/// </summary>
	public GameObject GobForLaunch;

	public GameObject AKSUGO;

	public GameObject SWDGO;

	/// <summary>
	/// Builder-mode block models held in the empty hand. ShowPrimaryWeapoon picks one by PlayerID
	/// and DisableSelectedWeapoon hides both; Awake leaves them as they are.
	/// </summary>
	public GameObject BlockBlue;

	public GameObject BlockRed;

	/// <summary>
	/// Muzzle points. Fire spawns bullets and flashes at these positions and parents the flashes to
	/// them. A gun whose End object is null still plays its fire animation but spawns nothing.
	/// </summary>
	public GameObject EndPistolGO;

	public GameObject EndPistolGlokGO;

	public GameObject EndPistolDEGO;

	public GameObject EndRifleGO;

	public GameObject EndRifleModGO;

	public GameObject EndM14GO;

	public GameObject EndM14ModGO;

	public GameObject EndShotgunGO;

	public GameObject EndShotgunBlokyGO;

	public GameObject EndSniperGO;

	public GameObject EndMP5GO;

	public GameObject EndMP5ModGO;

	public GameObject EndHatchetGO;

	/// <summary>
	/// Position at which ThrowGrenade spawns the grenade.
	/// </summary>
	public GameObject EndGrenadeGO;

	public GameObject EndUZIGO;

	public GameObject EndUZIModGO;

	/// <summary>
	/// Rocket spawn point. It also supplies the forward direction for thrown grenades and gobs, and
	/// the position sent over the network for both.
	/// </summary>
	public GameObject EndBazookaGO;

	public GameObject EndAKSUGO;

	public GameObject EndSWD;

	/// <summary>
	/// Singleton assigned in Awake; the last instance to wake replaces any earlier one.
	/// ApplyParametersForSelectedWeapoon writes Animation through it.
	/// </summary>
	public static PlayerAnimation Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
		// In Zombie and Invasion modes, GameInfo.Zombie is passed for both flags and the result is
		// assigned through material. In other modes both flags are false and the result is
		// assigned through sharedMaterial.
		if (GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
		{
			foreach (SkinnedMeshRenderer skinnedMeshRenderer in AllWillyObjects)
			{
				// Null entries in the renderer arrays are skipped here.
				if (skinnedMeshRenderer)
				{
					skinnedMeshRenderer.material = GameInfo.Instance.GetPlayerSkinMaterial(GameInfo.PlayerID, GameInfo.MySkin, GameInfo.Zombie, GameInfo.Zombie);
				}
			}
			foreach (MeshRenderer meshRenderer in OtherWillyObjects)
			{
				if (meshRenderer)
				{
					meshRenderer.material = GameInfo.Instance.GetPlayerSkinMaterial(GameInfo.PlayerID, GameInfo.MySkin, GameInfo.Zombie, GameInfo.Zombie);
				}
			}
		}
		else
		{
			foreach (SkinnedMeshRenderer skinnedMeshRenderer in AllWillyObjects)
			{
				if (skinnedMeshRenderer)
				{
					skinnedMeshRenderer.sharedMaterial = GameInfo.Instance.GetPlayerSkinMaterial(GameInfo.PlayerID, GameInfo.MySkin, false, false);
				}
			}
			foreach (MeshRenderer meshRenderer in OtherWillyObjects)
			{
				if (meshRenderer)
				{
					meshRenderer.sharedMaterial = GameInfo.Instance.GetPlayerSkinMaterial(GameInfo.PlayerID, GameInfo.MySkin, false, false);
				}
			}
		}
		// Every weapon model is switched off before ShowPrimaryWeapoon, so only the model it picks
		// is active afterwards. BlockBlue and BlockRed are not touched here.
		PistolGO.SetActive(false);
		PistolGlokGO.SetActive(false);
		PistolDEGO.SetActive(false);
		RifleGO.SetActive(false);
		RifleModGO.SetActive(false);
		M14GO.SetActive(false);
		M14ModGO.SetActive(false);
		ShotgunGO.SetActive(false);
		ShotgunBlokyGO.SetActive(false);
		SniperGO.SetActive(false);
		MP5GO.SetActive(false);
		MP5ModGO.SetActive(false);
		HatchetGO.SetActive(false);
		NewHatchetGO.SetActive(false);
		GrenadeGO.SetActive(false);
		EmptyHandGO.SetActive(false);
		UZIGO.SetActive(false);
		UZIModGO.SetActive(false);
		Bazooka.SetActive(false);
		Katana.SetActive(false);
		ZombieHandsGO.SetActive(false);
		ZombieGob.SetActive(false);
		AKSUGO.SetActive(false);
		SWDGO.SetActive(false);
		KarambitGO.SetActive(false);
		// ShowPrimaryWeapoon and the calls it makes dereference PlayerControl, ZoomButton,
		// ReloadButton, PhotonServer and SelectedBlockInst instances without checks. In Builder
		// mode it also uses NewInventory and Brush, so all of these must exist before this Awake
		// runs.
		ShowPrimaryWeapoon();
	}

	/// <summary>
	/// Plays the "Hide" trigger on every active model without deactivating it. The model therefore
	/// still counts as selected for Fire, Reload and Walk until DisableSelectedWeapoon runs. Each
	/// model is tested on its own, so several active models all receive the trigger.
	/// </summary>
	public void HideSelectedWeapoons()
	{
		if (RifleGO.gameObject.activeSelf)
		{
			RifleGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (M14GO.gameObject.activeSelf)
		{
			M14GO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (MP5GO.gameObject.activeSelf)
		{
			MP5GO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (UZIGO.gameObject.activeSelf)
		{
			UZIGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (RifleModGO.gameObject.activeSelf)
		{
			RifleModGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (M14ModGO.gameObject.activeSelf)
		{
			M14ModGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (MP5ModGO.gameObject.activeSelf)
		{
			MP5ModGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (UZIModGO.gameObject.activeSelf)
		{
			UZIModGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (PistolGO.gameObject.activeSelf)
		{
			PistolGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (PistolGlokGO.gameObject.activeSelf)
		{
			PistolGlokGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (PistolDEGO.gameObject.activeSelf)
		{
			PistolDEGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (ShotgunGO.gameObject.activeSelf)
		{
			ShotgunGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (ShotgunBlokyGO.gameObject.activeSelf)
		{
			ShotgunBlokyGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (SniperGO.gameObject.activeSelf)
		{
			SniperGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (GrenadeGO.gameObject.activeSelf)
		{
			GrenadeGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (Bazooka.gameObject.activeSelf)
		{
			Bazooka.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (HatchetGO.gameObject.activeSelf)
		{
			HatchetGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (NewHatchetGO.gameObject.activeSelf)
		{
			NewHatchetGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (Katana.gameObject.activeSelf)
		{
			Katana.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (EmptyHandGO.gameObject.activeSelf)
		{
			EmptyHandGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (ZombieHandsGO.gameObject.activeSelf)
		{
			ZombieHandsGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (ZombieGob.gameObject.activeSelf)
		{
			ZombieGob.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (AKSUGO.gameObject.activeSelf)
		{
			AKSUGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (SWDGO.gameObject.activeSelf)
		{
			SWDGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		if (KarambitGO.gameObject.activeSelf)
		{
			KarambitGO.gameObject.GetComponent<Animator>().SetTrigger("Hide");
		}
		// Other players are sent "Idle" while the weapon is being put away.
		Animation = "Idle";
		PhotonServer.Instance.SendAnimationToAllEnemies(Animation);
		// ZoomButton.Instance may be absent here, so each zoom call is guarded;
		// ApplyParametersForSelectedWeapoon makes the same calls without a check.
		if (ZoomButton.Instance)
		{
			ZoomButton.Instance.ZoomOut();
		}
		if (ZoomButton.Instance)
		{
			ZoomButton.Instance.ClearSniperCross();
		}
		if (ZoomButton.Instance)
		{
			ZoomButton.Instance.HideZoomButton();
		}
	}

	/// <summary>
	/// Switches off every weapon model and both Builder blocks. It does nothing at all when
	/// PlayerControl.Instance is missing.
	/// </summary>
	public void DisableSelectedWeapoon()
	{
		if (!PlayerControl.Instance)
		{
			return;
		}
		// Ammo is saved before any model is switched off, so SaveAmmo runs while the outgoing
		// weapon is still the active one.
		ReloadButton.Instance.SaveAmmo();
		if (RifleGO.gameObject.activeSelf)
		{
			RifleGO.gameObject.SetActive(false);
		}
		if (M14GO.gameObject.activeSelf)
		{
			M14GO.gameObject.SetActive(false);
		}
		if (MP5GO.gameObject.activeSelf)
		{
			MP5GO.gameObject.SetActive(false);
		}
		if (UZIGO.gameObject.activeSelf)
		{
			UZIGO.gameObject.SetActive(false);
		}
		if (RifleModGO.gameObject.activeSelf)
		{
			RifleModGO.gameObject.SetActive(false);
		}
		if (M14ModGO.gameObject.activeSelf)
		{
			M14ModGO.gameObject.SetActive(false);
		}
		if (MP5ModGO.gameObject.activeSelf)
		{
			MP5ModGO.gameObject.SetActive(false);
		}
		if (UZIModGO.gameObject.activeSelf)
		{
			UZIModGO.gameObject.SetActive(false);
		}
		if (PistolGO.gameObject.activeSelf)
		{
			PistolGO.gameObject.SetActive(false);
		}
		if (PistolDEGO.gameObject.activeSelf)
		{
			PistolDEGO.gameObject.SetActive(false);
		}
		if (PistolGlokGO.gameObject.activeSelf)
		{
			PistolGlokGO.gameObject.SetActive(false);
		}
		if (ShotgunGO.gameObject.activeSelf)
		{
			ShotgunGO.gameObject.SetActive(false);
		}
		if (ShotgunBlokyGO.gameObject.activeSelf)
		{
			ShotgunBlokyGO.gameObject.SetActive(false);
		}
		if (SniperGO.gameObject.activeSelf)
		{
			SniperGO.gameObject.SetActive(false);
		}
		if (HatchetGO.gameObject.activeSelf)
		{
			HatchetGO.gameObject.SetActive(false);
		}
		if (Katana.gameObject.activeSelf)
		{
			Katana.gameObject.SetActive(false);
		}
		if (NewHatchetGO.gameObject.activeSelf)
		{
			NewHatchetGO.gameObject.SetActive(false);
		}
		if (GrenadeGO.gameObject.activeSelf)
		{
			GrenadeGO.gameObject.SetActive(false);
		}
		if (Bazooka.gameObject.activeSelf)
		{
			Bazooka.gameObject.SetActive(false);
		}
		if (EmptyHandGO.gameObject.activeSelf)
		{
			EmptyHandGO.gameObject.SetActive(false);
		}
		if (ZombieHandsGO.gameObject.activeSelf)
		{
			ZombieHandsGO.gameObject.SetActive(false);
		}
		if (ZombieGob.gameObject.activeSelf)
		{
			ZombieGob.gameObject.SetActive(false);
		}
		if (AKSUGO.gameObject.activeSelf)
		{
			AKSUGO.gameObject.SetActive(false);
		}
		if (SWDGO.gameObject.activeSelf)
		{
			SWDGO.gameObject.SetActive(false);
		}
		if (KarambitGO.gameObject.activeSelf)
		{
			KarambitGO.gameObject.SetActive(false);
		}
		if (BlockBlue.activeSelf)
		{
			BlockBlue.SetActive(false);
		}
		if (BlockRed.activeSelf)
		{
			BlockRed.SetActive(false);
		}
	}

	/// <summary>
	/// Picks and activates the primary model, then applies its stats and refreshes the clip
	/// display. It never deactivates anything. If another model is still on,
	/// ApplyParametersForSelectedWeapoon, whose checks are independent, ends up with the stats of
	/// whichever active model it tests last.
	/// </summary>
	public void ShowPrimaryWeapoon()
	{
		// Builder mode gives the empty hand plus a team block: inventory item 33 is selected for
		// PlayerID "Terror" and item 28 for anyone else. EmptyHandGO has no case in
		// ApplyParametersForSelectedWeapoon, so the Range of 25 and the "EmptyHand" animation set
		// here survive that call and are what gets broadcast.
		if (GameInfo.GameMode == "Builder")
		{
			EmptyHandGO.SetActive(true);
			if (GameInfo.PlayerID == "Terror")
			{
				BlockRed.SetActive(true);
				NewInventory.Instance.SelectedItem = 33;
				BlockBlue.SetActive(false);
			}
			else
			{
				BlockBlue.SetActive(true);
				NewInventory.Instance.SelectedItem = 28;
				BlockRed.SetActive(false);
			}
			PlayerControl.Instance.Range = 25f;
			Brush.Instance.ShowBrushPanel(true);
			Animation = "EmptyHand";
		}
		else if (GameInfo.Zombie)
		{
			// Zombie players get the hands model whatever their shop selections are.
			ZombieHandsGO.SetActive(true);
		}
		else if (LobbyInventory.AK47ModShop.Selected)
		{
			// The first selected shop entry wins, and mod variants are tested before their base
			// weapons. For example, with both AK47ModShop and AK47Shop selected, RifleModGO is
			// shown.
			RifleModGO.SetActive(true);
		}
		else if (LobbyInventory.M14ModShop.Selected)
		{
			M14ModGO.SetActive(true);
		}
		else if (LobbyInventory.UZIModShop.Selected)
		{
			UZIModGO.SetActive(true);
		}
		else if (LobbyInventory.MP5ModShop.Selected)
		{
			MP5ModGO.SetActive(true);
		}
		else if (LobbyInventory.AK47Shop.Selected)
		{
			RifleGO.SetActive(true);
		}
		else if (LobbyInventory.SniperShop.Selected)
		{
			SniperGO.SetActive(true);
		}
		else if (LobbyInventory.ShotgunShop.Selected)
		{
			ShotgunGO.SetActive(true);
		}
		else if (LobbyInventory.MP5Shop.Selected)
		{
			MP5GO.SetActive(true);
		}
		else if (LobbyInventory.UZIShop.Selected)
		{
			UZIGO.SetActive(true);
		}
		else if (LobbyInventory.M14Shop.Selected)
		{
			M14GO.SetActive(true);
		}
		else if (LobbyInventory.AKSUShop.Selected)
		{
			AKSUGO.SetActive(true);
		}
		else if (LobbyInventory.SWDShop.Selected)
		{
			SWDGO.SetActive(true);
		}
		else if (LobbyInventory.ShotgunBlokyShop.Selected)
		{
			ShotgunBlokyGO.SetActive(true);
		}
		else
		{
			// MP5GO is the fallback when none of the listed shop entries is selected.
			MP5GO.SetActive(true);
		}
		// This mirrors DisableSelectedWeapoon, which calls SaveAmmo before switching the old model
		// off; here LoadAmmo is called after the new model is on and its stats are applied.
		ApplyParametersForSelectedWeapoon();
		ReloadButton.Instance.ShowNeedAmmoInClip();
		ReloadButton.Instance.LoadAmmo();
		ReloadButton.Instance.UpdateClip();
	}

	/// <summary>
	/// Chooses a pistol by inventory: item 121 gives PistolGO, otherwise item 115 gives PistolDEGO,
	/// otherwise PistolGlokGO, which needs no item. The tail matches ShowPrimaryWeapoon.
	/// </summary>
	public void ShowSecondaryWeapoon()
	{
		if (NewInventory.Instance.GetQantityItems(121) > 0)
		{
			PistolGO.SetActive(true);
		}
		else if (NewInventory.Instance.GetQantityItems(115) > 0)
		{
			PistolDEGO.SetActive(true);
		}
		else
		{
			PistolGlokGO.SetActive(true);
		}
		ApplyParametersForSelectedWeapoon();
		ReloadButton.Instance.ShowNeedAmmoInClip();
		ReloadButton.Instance.LoadAmmo();
		ReloadButton.Instance.UpdateClip();
	}

	/// <summary>
	/// Checks items 116, 113 and 140 in that order for NewHatchetGO, Katana and KarambitGO; the
	/// first one held wins and HatchetGO is the fallback. The tail matches ShowPrimaryWeapoon.
	/// </summary>
	public void ShowMeele()
	{
		if (NewInventory.Instance.GetQantityItems(116) > 0)
		{
			NewHatchetGO.SetActive(true);
		}
		else if (NewInventory.Instance.GetQantityItems(113) > 0)
		{
			Katana.SetActive(true);
		}
		else if (NewInventory.Instance.GetQantityItems(140) > 0)
		{
			KarambitGO.SetActive(true);
		}
		else
		{
			HatchetGO.SetActive(true);
		}
		ApplyParametersForSelectedWeapoon();
		ReloadButton.Instance.ShowNeedAmmoInClip();
		ReloadButton.Instance.LoadAmmo();
		ReloadButton.Instance.UpdateClip();
	}

	/// <summary>
	/// Shows the bazooka when item 131 is held, otherwise the grenade model. The grenade model is
	/// shown even when the grenade count is zero.
	/// </summary>
	public void ShowExplosiv()
	{
		if (NewInventory.Instance.GetQantityItems(131) > 0)
		{
			Bazooka.SetActive(true);
		}
		else
		{
			GrenadeGO.SetActive(true);
		}
		ApplyParametersForSelectedWeapoon();
		ReloadButton.Instance.ShowNeedAmmoInClip();
		ReloadButton.Instance.LoadAmmo();
		ReloadButton.Instance.UpdateClip();
	}

	/// <summary>
	/// Copies Damage, FireRate, Range, MinAccuracy and MaxAccuracy from the active weapon's
	/// LobbyInventory entry into PlayerControl and sets Animation. Each check is its own if, so
	/// with several models active the later block wins. GrenadeGO and EmptyHandGO have no block and
	/// keep the previous values.
	/// </summary>
	public void ApplyParametersForSelectedWeapoon()
	{
		// The zoom UI is reset first. Only the RifleMod, M14Mod, MP5Mod, Sniper and SWD blocks
		// show the zoom button again.
		ZoomButton.Instance.ClearSniperCross();
		ZoomButton.Instance.HideZoomButton();
		if (RifleGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.AK47Shop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.AK47Shop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.AK47Shop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.AK47Shop.MinAccuracy;
			// In every block, MaxAccuracy takes the shop entry's Accuracy field.
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.AK47Shop.Accuracy;
			Instance.Animation = "Rifle";
		}
		if (M14GO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.M14Shop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.M14Shop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.M14Shop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.M14Shop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.M14Shop.Accuracy;
			Instance.Animation = "M14";
		}
		if (MP5GO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.MP5Shop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.MP5Shop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.MP5Shop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.MP5Shop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.MP5Shop.Accuracy;
			Instance.Animation = "MP5";
		}
		if (UZIGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.UZIShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.UZIShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.UZIShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.UZIShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.UZIShop.Accuracy;
			Instance.Animation = "UZI";
		}
		if (RifleModGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.AK47ModShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.AK47ModShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.AK47ModShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.AK47ModShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.AK47ModShop.Accuracy;
			Instance.Animation = "RifleMod";
			ZoomButton.Instance.ShowZoomButton();
		}
		if (M14ModGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.M14ModShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.M14ModShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.M14ModShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.M14ModShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.M14ModShop.Accuracy;
			Instance.Animation = "M14Mod";
			ZoomButton.Instance.ShowZoomButton();
		}
		if (MP5ModGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.MP5ModShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.MP5ModShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.MP5ModShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.MP5ModShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.MP5ModShop.Accuracy;
			Instance.Animation = "MP5Mod";
			ZoomButton.Instance.ShowZoomButton();
		}
		if (UZIModGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.UZIModShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.UZIModShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.UZIModShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.UZIModShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.UZIModShop.Accuracy;
			Instance.Animation = "UZIMod";
		}
		if (PistolGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.BerettaShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.BerettaShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.BerettaShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.BerettaShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.BerettaShop.Accuracy;
			Instance.Animation = "Pistol";
		}
		if (PistolGlokGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.GlokShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.GlokShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.GlokShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.GlokShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.GlokShop.Accuracy;
			Instance.Animation = "Glok";
		}
		if (ShotgunGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.ShotgunShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.ShotgunShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.ShotgunShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.ShotgunShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.ShotgunShop.Accuracy;
			Instance.Animation = "Shotgun";
		}
		if (ShotgunBlokyGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.ShotgunBlokyShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.ShotgunBlokyShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.ShotgunBlokyShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.ShotgunBlokyShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.ShotgunBlokyShop.Accuracy;
			Instance.Animation = "ShotgunBloky";
		}
		if (SniperGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.SniperShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.SniperShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.SniperShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.SniperShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.SniperShop.Accuracy;
			Instance.Animation = "Sniper";
			ZoomButton.Instance.ShowZoomButton();
		}
		if (PistolDEGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.DesertEagleShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.DesertEagleShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.DesertEagleShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.DesertEagleShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.DesertEagleShop.Accuracy;
			Instance.Animation = "DesertEagle";
		}
		if (Bazooka.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.BazookaShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.BazookaShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.BazookaShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.BazookaShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.BazookaShop.Accuracy;
			Instance.Animation = "Bazooka";
		}
		if (HatchetGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.KnifeShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.KnifeShop.FireRate;
			// In Builder mode the knife's range is fixed at 25, the same value ShowPrimaryWeapoon
			// gives the empty hand.
			if (GameInfo.GameMode == "Builder")
			{
				PlayerControl.Instance.Range = 25f;
			}
			else
			{
				PlayerControl.Instance.Range = LobbyInventory.KnifeShop.Range;
			}
			PlayerControl.Instance.MinAccuracy = LobbyInventory.KnifeShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.KnifeShop.Accuracy;
			Instance.Animation = "Knife";
		}
		if (NewHatchetGO.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.HatchetShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.HatchetShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.HatchetShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.HatchetShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.HatchetShop.Accuracy;
			Instance.Animation = "Hatchet";
		}
		if (Katana.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.KatanaShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.KatanaShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.KatanaShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.KatanaShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.KatanaShop.Accuracy;
			Instance.Animation = "Katana";
		}
		// Zombie hands use fixed numbers instead of a shop entry: 100 damage, fire rate 0.6 and
		// range 3, with the knife's accuracy.
		if (ZombieHandsGO.activeSelf)
		{
			PlayerControl.Instance.Damage = 100f;
			PlayerControl.Instance.FireRate = 0.6f;
			PlayerControl.Instance.Range = 3f;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.KnifeShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.KnifeShop.Accuracy;
			Animation = "Zombie";
		}
		// The gob uses 100 damage, fire rate 2.6 and range 200, again with the knife's accuracy.
		if (ZombieGob.activeSelf)
		{
			PlayerControl.Instance.Damage = 100f;
			PlayerControl.Instance.FireRate = 2.6f;
			PlayerControl.Instance.Range = 200f;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.KnifeShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.KnifeShop.Accuracy;
			Animation = "Gob";
		}
		if (AKSUGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.AKSUShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.AKSUShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.AKSUShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.AKSUShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.AKSUShop.Accuracy;
			Instance.Animation = "AKSU";
		}
		if (SWDGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.SWDShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.SWDShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.SWDShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.SWDShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.SWDShop.Accuracy;
			Instance.Animation = "SWD";
			ZoomButton.Instance.ShowZoomButton();
		}
		if (KarambitGO.gameObject.activeSelf)
		{
			PlayerControl.Instance.Damage = LobbyInventory.KarambitShop.Damage;
			PlayerControl.Instance.FireRate = LobbyInventory.KarambitShop.FireRate;
			PlayerControl.Instance.Range = LobbyInventory.KarambitShop.Range;
			PlayerControl.Instance.MinAccuracy = LobbyInventory.KarambitShop.MinAccuracy;
			PlayerControl.Instance.MaxAccuracy = LobbyInventory.KarambitShop.Accuracy;
			Instance.Animation = "Karambit";
		}
		// The final Animation is broadcast once, after all blocks have run. The SelectedBlockInst
		// preview renderer is hidden on every weapon change, so that instance must exist.
		PhotonServer.Instance.SendAnimationToAllEnemies(Animation);
		SelectedBlockInst.Instance.gameObject.GetComponent<Renderer>().enabled = false;
	}

	/// <summary>
	/// Gives every renderer in AllWillyObjects the Counter material. Unlike Awake, it has no null
	/// check and leaves OtherWillyObjects unchanged.
	/// </summary>
	public void ChangeSkinToContra()
	{
		foreach (SkinnedMeshRenderer skinnedMeshRenderer in AllWillyObjects)
		{
			skinnedMeshRenderer.material = Counter;
		}
	}

	/// <summary>
	/// Sets the "isFire" bool on the first active model among the hatchet, new hatchet and empty
	/// hand. Other weapons are left alone.
	/// </summary>
	public void StartFire()
	{
		if (HatchetGO.activeSelf)
		{
			HatchetGO.GetComponent<Animator>().SetBool("isFire", true);
		}
		else if (NewHatchetGO.activeSelf)
		{
			NewHatchetGO.GetComponent<Animator>().SetBool("isFire", true);
		}
		else if (EmptyHandGO.activeSelf)
		{
			EmptyHandGO.GetComponent<Animator>().SetBool("isFire", true);
		}
	}

	/// <summary>
	/// Clears the bool that StartFire set, testing the models in the same order so both calls reach
	/// the same model.
	/// </summary>
	public void EndFire()
	{
		if (HatchetGO.activeSelf)
		{
			HatchetGO.GetComponent<Animator>().SetBool("isFire", false);
		}
		else if (NewHatchetGO.activeSelf)
		{
			NewHatchetGO.GetComponent<Animator>().SetBool("isFire", false);
		}
		else if (EmptyHandGO.activeSelf)
		{
			EmptyHandGO.GetComponent<Animator>().SetBool("isFire", false);
		}
	}

	/// <summary>
	/// Plays the "Fire" trigger on the first active model in a fixed order. For guns it also spawns
	/// a bullet, and usually a muzzle flash, at that model's End object. The else-if chain means
	/// only one model is handled per call.
	/// </summary>
	public void Fire(Ray ray)
	{
		if (UZIGO.activeSelf)
		{
			UZIGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndUZIGO)
			{
				// The bullet is rotated to face the point 2000 units along the aim ray from the
				// muzzle, so it lines up with the crosshair even though it starts at the gun.
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndUZIGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndUZIGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				// Only Flashes[0] is checked, but the spawned index comes from Random.Range(int,
				// int), whose upper bound is exclusive. Range(1, 2) therefore always yields 1.
				if (Flashes[0])
				{
					// The flash takes the camera's rotation rather than the muzzle's, so it faces
					// the view.
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 2)], EndUZIGO.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndUZIGO.transform);
					// The flash goes on the "Weapon" layer, is parented to the muzzle so it
					// follows the gun, and is removed after 0.1 seconds.
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (UZIModGO.activeSelf)
		{
			UZIModGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndUZIModGO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndUZIModGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndUZIModGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				if (Flashes[0])
				{
					// Range(1, 3) yields 1 or 2, so this weapon picks one of two flash prefabs at
					// random.
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 3)], EndUZIModGO.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndUZIModGO.transform);
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (MP5GO.activeSelf)
		{
			MP5GO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndMP5GO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndMP5GO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndMP5GO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				if (Flashes[0])
				{
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 2)], EndMP5GO.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndMP5GO.transform);
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (MP5ModGO.activeSelf)
		{
			MP5ModGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndMP5ModGO)
			{
				// MP5Mod spawns a bullet but no flash; M14Mod and RifleMod behave the same way.
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndMP5ModGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndMP5ModGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
			}
		}
		else if (M14GO.activeSelf)
		{
			M14GO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndM14GO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndM14GO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndM14GO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				if (Flashes[0])
				{
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 3)], EndM14GO.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndM14GO.transform);
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (M14ModGO.activeSelf)
		{
			M14ModGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndM14ModGO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndM14ModGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndM14ModGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
			}
		}
		else if (RifleGO.activeSelf)
		{
			RifleGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndRifleGO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndRifleGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndRifleGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				if (Flashes[0])
				{
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 3)], EndRifleGO.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndRifleGO.transform);
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (AKSUGO.activeSelf)
		{
			AKSUGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndAKSUGO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndAKSUGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndAKSUGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				if (Flashes[0])
				{
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 3)], EndAKSUGO.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndAKSUGO.transform);
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (RifleModGO.activeSelf)
		{
			RifleModGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndRifleModGO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndRifleModGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndRifleModGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
			}
		}
		else if (HatchetGO.activeSelf)
		{
			// Melee weapons only play their animation; no projectile is created here.
			HatchetGO.GetComponent<Animator>().SetTrigger("Fire");
		}
		else if (KarambitGO.activeSelf)
		{
			KarambitGO.GetComponent<Animator>().SetTrigger("Fire");
		}
		else if (NewHatchetGO.activeSelf)
		{
			NewHatchetGO.GetComponent<Animator>().SetTrigger("Fire");
		}
		else if (Katana.activeSelf)
		{
			Katana.GetComponent<Animator>().SetTrigger("Fire");
		}
		else if (PistolGO.activeSelf)
		{
			PistolGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndPistolGO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndPistolGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndPistolGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				if (Flashes[0])
				{
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 2)], EndPistolGO.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndPistolGO.transform);
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (PistolGlokGO.activeSelf)
		{
			PistolGlokGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndPistolGlokGO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndPistolGlokGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndPistolGlokGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				if (Flashes[0])
				{
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 2)], EndPistolGlokGO.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndPistolGlokGO.transform);
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (PistolDEGO.activeSelf)
		{
			PistolDEGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndPistolDEGO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndPistolDEGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndPistolDEGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				if (Flashes[0])
				{
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 2)], EndPistolDEGO.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndPistolDEGO.transform);
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (SniperGO.activeSelf)
		{
			SniperGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndSniperGO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndSniperGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndSniperGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				if (Flashes[0])
				{
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 3)], EndSniperGO.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndSniperGO.transform);
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (SWDGO.activeSelf)
		{
			SWDGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndSWD)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndSWD.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndSWD.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				if (Flashes[0])
				{
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 3)], EndSWD.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndSWD.transform);
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (ShotgunGO.activeSelf)
		{
			ShotgunGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndShotgunGO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndShotgunGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndShotgunGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				if (Flashes[0])
				{
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 3)], EndShotgunGO.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndShotgunGO.transform);
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (ShotgunBlokyGO.activeSelf)
		{
			ShotgunBlokyGO.GetComponent<Animator>().SetTrigger("Fire");
			if (EndShotgunBlokyGO)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(Bullet, EndShotgunBlokyGO.transform.position, Quaternion.LookRotation(ray.GetPoint(2000f) - EndShotgunBlokyGO.transform.position));
				UnityEngine.Object.Destroy(bullet, 0.2f);
				if (Flashes[0])
				{
					GameObject flash = UnityEngine.Object.Instantiate(Flashes[UnityEngine.Random.Range(1, 3)], EndShotgunBlokyGO.transform.position, Camera.main.transform.rotation);
					flash.layer = LayerMask.NameToLayer("Weapon");
					flash.transform.SetParent(EndShotgunBlokyGO.transform);
					UnityEngine.Object.Destroy(flash, 0.1f);
				}
			}
		}
		else if (GrenadeGO.activeSelf)
		{
			GrenadeGO.GetComponent<Animator>().SetTrigger("Fire");
			// One of item 124 is deducted immediately, while the grenade itself appears 0.6
			// seconds later through ThrowGrenadeWithInvoke.
			NewInventory.Instance.ReduceInventoryItem(124, 1);
			ThrowGrenadeWithInvoke();
		}
		else if (Bazooka.activeSelf)
		{
			Bazooka.GetComponent<Animator>().SetTrigger("Fire");
			// The bazooka also deducts one of item 124, and the rocket launches in the same call
			// with no delay.
			NewInventory.Instance.ReduceInventoryItem(124, 1);
			LaunchRocket();
		}
		else if (ZombieHandsGO.activeSelf)
		{
			ZombieHandsGO.GetComponent<Animator>().SetTrigger("Fire");
		}
		else if (ZombieGob.activeSelf)
		{
			ZombieGob.GetComponent<Animator>().SetTrigger("Fire");
			// With one gob left (count 1), the inventory switches to item 136 before the count
			// drops to 0. GobF then sees 0 and hides the gob model.
			if (NewInventory.Instance.GetQantityItems(137) <= 1)
			{
				NewInventory.Instance.SwitchInventoryItem(136);
			}
			NewInventory.Instance.ReduceInventoryItem(137, 1);
			GobWithInvoke();
		}
	}

	/// <summary>
	/// Plays "Reload" on the first active gun in the listed order. Melee weapons, the grenade, the
	/// empty hand and the zombie models get no animation.
	/// </summary>
	public void Reload()
	{
		// UpdateClip runs before any model check, so it happens even when no reloadable model is
		// active.
		ReloadButton.Instance.UpdateClip();
		if (M14GO.activeSelf)
		{
			M14GO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (M14ModGO.activeSelf)
		{
			M14ModGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (RifleGO.activeSelf)
		{
			RifleGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (AKSUGO.activeSelf)
		{
			AKSUGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (RifleModGO.activeSelf)
		{
			RifleModGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (MP5GO.activeSelf)
		{
			MP5GO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (MP5ModGO.activeSelf)
		{
			MP5ModGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (UZIGO.activeSelf)
		{
			UZIGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (UZIModGO.activeSelf)
		{
			UZIModGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (SniperGO.activeSelf)
		{
			SniperGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (SWDGO.activeSelf)
		{
			SWDGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (ShotgunGO.activeSelf)
		{
			ShotgunGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (ShotgunBlokyGO.activeSelf)
		{
			ShotgunBlokyGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (PistolGO.activeSelf)
		{
			PistolGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (PistolGlokGO.activeSelf)
		{
			PistolGlokGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (PistolDEGO.activeSelf)
		{
			PistolDEGO.GetComponent<Animator>().SetTrigger("Reload");
		}
		else if (Bazooka.activeSelf)
		{
			Bazooka.GetComponent<Animator>().SetTrigger("Reload");
		}
	}

	/// <summary>
	/// Only M14Mod, RifleMod, AKSU and MP5Mod are handled. The GetBool test skips a model that is
	/// already zoomed, and the else-if then moves on to the next candidate.
	/// </summary>
	public void ZoomIn()
	{
		if (M14ModGO.activeSelf && !M14ModGO.GetComponent<Animator>().GetBool("Zoom"))
		{
			M14ModGO.GetComponent<Animator>().SetBool("Zoom", true);
		}
		else if (RifleModGO.activeSelf && !RifleModGO.GetComponent<Animator>().GetBool("Zoom"))
		{
			RifleModGO.GetComponent<Animator>().SetBool("Zoom", true);
		}
		else if (AKSUGO.activeSelf && !AKSUGO.GetComponent<Animator>().GetBool("Zoom"))
		{
			AKSUGO.GetComponent<Animator>().SetBool("Zoom", true);
		}
		else if (MP5ModGO.activeSelf && !MP5ModGO.GetComponent<Animator>().GetBool("Zoom"))
		{
			MP5ModGO.GetComponent<Animator>().SetBool("Zoom", true);
		}
	}

	/// <summary>
	/// Mirrors ZoomIn for the same four models, clearing "Zoom" only where it is set.
	/// </summary>
	public void ZoomOut()
	{
		if (M14ModGO.activeSelf && M14ModGO.GetComponent<Animator>().GetBool("Zoom"))
		{
			M14ModGO.GetComponent<Animator>().SetBool("Zoom", false);
		}
		else if (RifleModGO.activeSelf && RifleModGO.GetComponent<Animator>().GetBool("Zoom"))
		{
			RifleModGO.GetComponent<Animator>().SetBool("Zoom", false);
		}
		else if (AKSUGO.activeSelf && AKSUGO.GetComponent<Animator>().GetBool("Zoom"))
		{
			AKSUGO.GetComponent<Animator>().SetBool("Zoom", false);
		}
		else if (MP5ModGO.activeSelf && MP5ModGO.GetComponent<Animator>().GetBool("Zoom"))
		{
			MP5ModGO.GetComponent<Animator>().SetBool("Zoom", false);
		}
	}

	/// <summary>
	/// Passes the movement speed to the "Speed" float of the first active model in the listed
	/// order. ZombieGob is not in the list, so it gets no speed.
	/// </summary>
	public void Walk(float Speed)
	{
		if (RifleModGO.activeSelf)
		{
			RifleModGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (M14GO.activeSelf)
		{
			M14GO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (M14ModGO.activeSelf)
		{
			M14ModGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (RifleGO.activeSelf)
		{
			RifleGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (MP5GO.activeSelf)
		{
			MP5GO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (MP5ModGO.activeSelf)
		{
			MP5ModGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (UZIGO.activeSelf)
		{
			UZIGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (UZIModGO.activeSelf)
		{
			UZIModGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (SniperGO.activeSelf)
		{
			SniperGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (ShotgunGO.activeSelf)
		{
			ShotgunGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (ShotgunBlokyGO.activeSelf)
		{
			ShotgunBlokyGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (PistolGO.activeSelf)
		{
			PistolGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (PistolGlokGO.activeSelf)
		{
			PistolGlokGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (PistolDEGO.activeSelf)
		{
			PistolDEGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (Bazooka.activeSelf)
		{
			Bazooka.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (HatchetGO.activeSelf)
		{
			HatchetGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (NewHatchetGO.activeSelf)
		{
			NewHatchetGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (Katana.activeSelf)
		{
			Katana.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (GrenadeGO.activeSelf)
		{
			GrenadeGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (EmptyHandGO.activeSelf)
		{
			EmptyHandGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (ZombieHandsGO.activeSelf)
		{
			ZombieHandsGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (AKSUGO.activeSelf)
		{
			AKSUGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (SWDGO.activeSelf)
		{
			SWDGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
		else if (KarambitGO.activeSelf)
		{
			KarambitGO.GetComponent<Animator>().SetFloat("Speed", Speed);
		}
	}

	public void ThrowGrenadeWithInvoke()
	{
		// Invoke takes the method name as a string, so renaming ThrowGrenade stops the throw
		// without a compile error. The sound plays at 0.3 seconds, halfway to the throw at 0.6.
		Invoke("ThrowGrenade", 0.6f);
		PlayerAudio.Instance.Invoke("Fire", 0.3f);
	}

	/// <summary>
	/// Spawns the grenade at EndGrenadeGO with an impulse of 30 along EndBazookaGO's forward and
	/// tags it with the player ID. It then sends EndBazookaGO's position, the camera rotation and
	/// the same force vector to other players.
	/// </summary>
	public void ThrowGrenade()
	{
		GameObject grenade = UnityEngine.Object.Instantiate(GrenadeForLaunch, EndGrenadeGO.transform.position, Quaternion.identity);
		grenade.GetComponent<Rigidbody>().AddForce(EndBazookaGO.transform.forward * 30f, ForceMode.Impulse);
		grenade.GetComponent<Grenade>().ID = GameInfo.PlayerID;
		PhotonServer.Instance.SendCoordinatesThrowGrenade(EndBazookaGO.transform.position, Camera.main.transform.rotation, EndBazookaGO.transform.forward * 30f);
		// The model is switched off and back on only while item 124 remains, so the next grenade
		// shows and the hand stays empty after the last one.
		GrenadeGO.SetActive(false);
		if (NewInventory.Instance.GetQantityItems(124) > 0)
		{
			GrenadeGO.SetActive(true);
		}
	}

	public void GobWithInvoke()
	{
		// GobF is also invoked by name after 0.6 seconds, but the fire sound here plays at once.
		Invoke("GobF", 0.6f);
		PlayerAudio.Instance.Fire();
	}

	/// <summary>
	/// Spawns the gob at the camera's position and rotation with an impulse of 60 along
	/// EndBazookaGO's forward. The network message carries EndBazookaGO's position with the same
	/// force.
	/// </summary>
	public void GobF()
	{
		GameObject gob = UnityEngine.Object.Instantiate(GobForLaunch, Camera.main.transform.position, Camera.main.transform.rotation);
		gob.GetComponent<Rigidbody>().AddForce(EndBazookaGO.transform.forward * 60f, ForceMode.Impulse);
		gob.GetComponent<Gob>().ID = GameInfo.PlayerID;
		PhotonServer.Instance.SendCoordinatesGob(EndBazookaGO.transform.position, Camera.main.transform.rotation, EndBazookaGO.transform.forward * 60f);
		// ZombieGob is hidden once none of item 137 remain; Fire deducted the last one 0.6 seconds
		// before this runs.
		if (NewInventory.Instance.GetQantityItems(137) <= 0)
		{
			ZombieGob.SetActive(false);
		}
	}

	/// <summary>
	/// Spawns the rocket at EndBazookaGO with the camera's rotation, sets ChunkExplos on its
	/// Grenade component and pushes it with an impulse of 60 along the camera's forward. The same
	/// position, rotation and force are sent to other players.
	/// </summary>
	public void LaunchRocket()
	{
		GameObject rocket = UnityEngine.Object.Instantiate(RocketForLaunch, EndBazookaGO.transform.position, Camera.main.transform.rotation);
		rocket.GetComponent<Grenade>().ChunkExplos = true;
		rocket.GetComponent<Rigidbody>().AddForce(Camera.main.transform.forward * 60f, ForceMode.Impulse);
		rocket.GetComponent<Grenade>().ID = GameInfo.PlayerID;
		PhotonServer.Instance.SendCoordinatesLaunchRocket(EndBazookaGO.transform.position, Camera.main.transform.rotation, Camera.main.transform.forward * 60f);
	}
}
