/*
 * Turns presses of an on-screen UI button into shots, build actions or builder selection, and
 * drives the crosshair spread and hit markers. Outside builder mode, pointer down fires the
 * single-shot weapons once and sets ButtonFire, which Update polls to auto-fire the held weapons.
 * FireToAvatar raycasts each shot, scales damage by the bone hit and sends it over the network.
 * CheckDamageAndActivateRagdoll predicts kills locally for ragdoll, sounds and stats. In builder
 * mode a press starts a 0.3 s timer for area selection that release cancels. Shot timing is shared
 * through TimeForShoot, and Start must find the crosshair images before Update or any shot runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FireButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	/// <summary>
	/// Assigned in Start rather than Awake, so other scripts that read it before this object's
	/// first Start see null.
	/// </summary>
	public static FireButton Instance { get; private set; }

	/// <summary>
	/// True while the button is held outside builder mode (unless EmptyCameraGO is set), false on
	/// any release; Update reads it each frame to auto-fire.
	/// </summary>
	public bool ButtonFire;

    /// <summary>
    /// Current crosshair offset from centre in anchored UI units, eased toward a target every frame
    /// by CrossHairBigger or CrossHairNormal.
    /// </summary>
    private float CrossHairNumber;

    /// <summary>
    /// The four outer crosshair pieces, looked up by object name in Start.
    /// </summary>
    private RectTransform CrossHair1;
    private RectTransform CrossHair2;
    private RectTransform CrossHair3;
    private RectTransform CrossHair4;

    /// <summary>
    /// Hit-marker pieces, shown by setting scale to 1 and hidden by setting it to 0.
    /// </summary>
    public RectTransform CrossHairInner1;
    public RectTransform CrossHairInner2;
    public RectTransform CrossHairInner3;
    public RectTransform CrossHairInner4;

    private vp_FPController MyMotor;

    private PlayerControl MyPlayer;
    /// <summary>
    /// Time.time of the last shot, build action or dry-fire click; every fire path measures its
    /// cooldown from here.
    /// </summary>
    private float TimeForShoot;

    private void Start() {
		Instance = this;
        // GameObject.Find only sees active objects, so each named image must exist and be active
        // when Start runs, or GetComponent throws here.
        CrossHair1 = GameObject.Find("CrosshairImage1").GetComponent<RectTransform>();
        CrossHair2 = GameObject.Find("CrosshairImage2").GetComponent<RectTransform>();
        CrossHair3 = GameObject.Find("CrosshairImage3").GetComponent<RectTransform>();
        CrossHair4 = GameObject.Find("CrosshairImage4").GetComponent<RectTransform>();
        // Hit markers begin hidden and only appear when CheckDamageAndActivateRagdoll runs.
        DeActivateCrossHairInner();
    }

    public void OnPointerUp (PointerEventData eventData)
    {
		// Cleared in every game mode, which stops Update's auto-fire on the next frame.
		ButtonFire = false;

		if (GameInfo.GameMode == "Builder") {
			PlayerAnimation.Instance.EndFire ();
			// A release within 0.3 s of the press cancels the pending selection start, so a quick
			// tap never calls StartSelectionBuilder, though EndSelectionBuilder below still runs.
			CancelInvoke ("StartSelectionChunksInBuilder");
			// Rights are checked against the local player's Photon ID as a string; the same
			// no-rights note shows on release as on press, in Russian when Lang is "RU".
			if (PhotonServer.Instance.FindAdminRightsPlayer (PhotonNetwork.player.ID.ToString ())) {
				CameraEventsSender.Instance.EndSelectionBuilder ();
			} else {
				if (GameInfo.Lang == "RU") {
					GameUI.Instance.ShowServiceInfoNote ("У вас нет прав на стройку. Попросите создателя сервера дать вам права");
				} else {
					GameUI.Instance.ShowServiceInfoNote ("You have no rights to build blocks. Ask the server master for permission");
				}
			}
		}

    }

	/// <summary>
	/// Called only by name through Invoke and CancelInvoke, so renaming it breaks the strings on
	/// the press and release paths.
	/// </summary>
	public void StartSelectionChunksInBuilder()
	{
		CameraEventsSender.Instance.StartSelectionBuilder ();
	}

    public void OnPointerDown(PointerEventData eventData)
    {
		if (GameInfo.GameMode == "Builder") {
			PlayerAnimation.Instance.StartFire ();

			// Without admin rights the fire animation has already started but no selection is
			// scheduled.
			if(!PhotonServer.Instance.FindAdminRightsPlayer(PhotonNetwork.player.ID.ToString()))
			{
				if (GameInfo.Lang == "RU") {
					GameUI.Instance.ShowServiceInfoNote ("У вас нет прав на стройку. Попросите создателя сервера дать вам права");
				} else {
					GameUI.Instance.ShowServiceInfoNote ("You have no rights to build blocks. Ask the server master for permission");
				}
				return;
			}

			Invoke ("StartSelectionChunksInBuilder", 0.3f);
		} else {

			// Unity's object test: any live EmptyCameraGO blocks firing, and ButtonFire stays
			// false.
			if (SpawnDirector.Instance.EmptyCameraGO) {
				return;
			}

            // Set before the weapon checks, so automatic weapons, which none of the branches below
            // handle, still fire from Update.
            ButtonFire = true;

            // An empty hand builds instead of shooting, on a fixed 0.6 s cooldown independent of
            // FireRate, and returns so no weapon branch runs.
            if (PlayerAnimation.Instance.EmptyHandGO.activeSelf && Time.time >= TimeForShoot + 0.6f)
            {
                PhotonServer.Instance.SendAnimationToAllEnemies("Fire");
                CameraEventsSender.Instance.Build();
                TimeForShoot = Time.time;
                return;
            }

            // Only the first active weapon in this chain is handled. The grenade and the next
            // weapon need a positive inventory count of items 124 and 137 and skip the ammo and
            // reload checks used further down.
            if (PlayerAnimation.Instance.GrenadeGO.activeSelf && Time.time >= (TimeForShoot + PlayerControl.Instance.FireRate) && NewInventory.Instance.GetQantityItems (124) > 0)
            {
                Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
                PlayerAnimation.Instance.Fire(ray);
                PhotonServer.Instance.SendAnimationToAllEnemies("Fire");
                TimeForShoot = Time.time;
            }
            else if (PlayerAnimation.Instance.ZombieGob.activeSelf && Time.time >= (TimeForShoot + PlayerControl.Instance.FireRate) && NewInventory.Instance.GetQantityItems (137) > 0)
            {
                Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
                PlayerAnimation.Instance.Fire(ray);
                PhotonServer.Instance.SendAnimationToAllEnemies("Fire");
                TimeForShoot = Time.time;
            }
            else if (PlayerAnimation.Instance.Bazooka.activeSelf && Time.time >= (TimeForShoot + PlayerControl.Instance.FireRate) && (Time.time >= (PlayerControl.Instance.ReloadTempTime + PlayerControl.Instance.ReloadTime)))
            {
                if (PlayerControl.Instance.Ammo > 0)
                {
                    Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
                    PlayerAnimation.Instance.Fire(ray);
                    PhotonServer.Instance.SendAnimationToAllEnemies("Fire");
                    PlayerAudio.Instance.Fire();
                    PlayerControl.Instance.Ammo--;
                    TimeForShoot = Time.time;
                    ReloadButton.Instance.UpdateClip();
                }
                else
                {
                    // A dry fire also restarts the cooldown, so the empty-click sound repeats at
                    // most once per FireRate.
                    TimeForShoot = Time.time;
                    PlayerAudio.Instance.NoAmmo();
                }
            }
            else if ((PlayerAnimation.Instance.ShotgunBlokyGO.activeSelf || PlayerAnimation.Instance.ShotgunGO.activeSelf) && Time.time >= (TimeForShoot + PlayerControl.Instance.FireRate) && (Time.time >= (PlayerControl.Instance.ReloadTempTime + PlayerControl.Instance.ReloadTime)))
            {
                if (PlayerControl.Instance.Ammo > 0)
                {
                    // i runs 0 through 5, giving six pellet rays for one Ammo. insideUnitSphere
                    // has length up to 1, so with Accuracy 50 each direction gets an offset up to
                    // 1/50*10 = 0.2 added to the unit forward vector.
                    for (int i = 0; i <= 5; i++)
                    {
                        Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward + UnityEngine.Random.insideUnitSphere / PlayerControl.Instance.Accuracy * 10f);
                        CameraEventsSender.Instance.FireShotguns(ray);
                        FireToAvatar(ray, PlayerAnimation.Instance.Animation);
                        PlayerAnimation.Instance.Fire(ray);
                    }

                    PlayerControl.Instance.Ammo--;
                    TimeForShoot = Time.time;
                    ReloadButton.Instance.UpdateClip();
                    PlayerAudio.Instance.Fire();
                    PhotonServer.Instance.SendAnimationToAllEnemies("Fire");
                }
                else
                {
                    TimeForShoot = Time.time;
                    PlayerAudio.Instance.NoAmmo();
                }
            }
            else if ((PlayerAnimation.Instance.PistolGO.activeSelf || PlayerAnimation.Instance.PistolGlokGO.activeSelf || PlayerAnimation.Instance.PistolDEGO.activeSelf || PlayerAnimation.Instance.SniperGO.activeSelf || PlayerAnimation.Instance.SWDGO.activeSelf))
            {

                if (Time.time >= (TimeForShoot + PlayerControl.Instance.FireRate) && (Time.time >= (PlayerControl.Instance.ReloadTempTime + PlayerControl.Instance.ReloadTime)))
                {
                    if (PlayerControl.Instance.Ammo > 0)
                    {
                        // Single shots spread far less: Accuracy 50 gives an offset up to 1/50/2 =
                        // 0.01, and a higher Accuracy means a tighter shot.
                        Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward + UnityEngine.Random.insideUnitSphere / PlayerControl.Instance.Accuracy / 2f);

                        if (PlayerAnimation.Instance.PistolDEGO.activeSelf || PlayerAnimation.Instance.SniperGO.activeSelf)
                        {
                            CameraEventsSender.Instance.FireSniperDE(ray);
                        }
                        else if (PlayerAnimation.Instance.SWDGO.activeSelf)
                        {
                            CameraEventsSender.Instance.FireShotguns(ray);
                        }
                        else
                        {
                            CameraEventsSender.Instance.FireOtherWeapoons(ray);
                        }

                        FireToAvatar(ray, PlayerAnimation.Instance.Animation);
                        PlayerAnimation.Instance.Fire(ray);
                        PlayerControl.Instance.Ammo--;
                        TimeForShoot = Time.time;
                        ReloadButton.Instance.UpdateClip();
                        PlayerAudio.Instance.Fire();
                        PhotonServer.Instance.SendAnimationToAllEnemies("Fire");

                        // ClearSniperCross runs after the shot has been sent and only when the
                        // sniper rifle is the active weapon.
                        if (PlayerAnimation.Instance && PlayerAnimation.Instance.SniperGO.activeSelf)
                        {
                            ZoomButton.Instance.ClearSniperCross();
                        }
                    }
                    else
                    {
                        TimeForShoot = Time.time;
                        PlayerAudio.Instance.NoAmmo();
                    }
                }
            }
		}

    }


    private void Update()
    {

        //attack when button attack is pressed or mouse button is pressed
		if (ButtonFire && !SpawnDirector.Instance.EmptyCameraGO && !PlayerAnimation.Instance.EmptyHandGO.activeSelf)
        {
            CrossHairBigger();

            // Holding fire eases Accuracy toward MinAccuracy, widening spread. At 60 fps t is
            // about 0.033, so about 3.3% of the gap closes per frame; Mathf.Lerp clamps t at 1 on
            // very long frames.
            PlayerControl.Instance.Accuracy = Mathf.Lerp(PlayerControl.Instance.Accuracy, PlayerControl.Instance.MinAccuracy, 2 * Time.deltaTime);

            // The held-fire weapons, melee included; none of them is in OnPointerDown's chain, so
            // they fire only from here at FireRate intervals.
            if (PlayerAnimation.Instance.RifleGO.activeSelf ||
                PlayerAnimation.Instance.RifleModGO.activeSelf ||
                PlayerAnimation.Instance.M14GO.activeSelf ||
                PlayerAnimation.Instance.M14ModGO.activeSelf ||
                PlayerAnimation.Instance.UZIGO.activeSelf ||
                PlayerAnimation.Instance.UZIModGO.activeSelf ||
                PlayerAnimation.Instance.MP5GO.activeSelf ||
                PlayerAnimation.Instance.MP5ModGO.activeSelf ||
                PlayerAnimation.Instance.HatchetGO.activeSelf ||
                PlayerAnimation.Instance.NewHatchetGO.activeSelf ||
                PlayerAnimation.Instance.Katana.activeSelf ||
                PlayerAnimation.Instance.ZombieHandsGO.activeSelf ||
                PlayerAnimation.Instance.AKSUGO.activeSelf ||
                PlayerAnimation.Instance.KarambitGO.activeSelf)
            {

                if (Time.time >= (TimeForShoot + PlayerControl.Instance.FireRate) && (Time.time >= (PlayerControl.Instance.ReloadTempTime + PlayerControl.Instance.ReloadTime)))
                {
                    if (PlayerControl.Instance.Ammo > 0)
                    {
                        Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward + UnityEngine.Random.insideUnitSphere / PlayerControl.Instance.Accuracy / 2f);

                        if (PlayerAnimation.Instance.HatchetGO.activeSelf ||
                            PlayerAnimation.Instance.NewHatchetGO.activeSelf ||
                            PlayerAnimation.Instance.Katana.activeSelf ||
                            PlayerAnimation.Instance.KarambitGO.activeSelf)
                        {
                            // All four melee weapons share one sender call, zombie hands have
                            // their own, and every firearm here uses FireOtherWeapoons.
                            CameraEventsSender.Instance.KnifeHatchetKatana(ray);
                        }
                        else if (PlayerAnimation.Instance.ZombieHandsGO.activeSelf)
                        {
                            CameraEventsSender.Instance.FireZombie(ray);
                        }
                        else
                        {
                            CameraEventsSender.Instance.FireOtherWeapoons(ray);
                        }

                        FireToAvatar(ray, PlayerAnimation.Instance.Animation);
                        PlayerAnimation.Instance.Fire(ray);
                        // An Ammo of 1000 or more is never decremented, so such a weapon never
                        // runs dry.
                        if (PlayerControl.Instance.Ammo < 1000)
                        {
                            PlayerControl.Instance.Ammo--;
                        }
                        TimeForShoot = Time.time;
                        ReloadButton.Instance.UpdateClip();
                        PlayerAudio.Instance.Fire();
                        PhotonServer.Instance.SendAnimationToAllEnemies("Fire");
                    }
                    else
                    {
                        TimeForShoot = Time.time;
                        PlayerAudio.Instance.NoAmmo();
                    }
                }
            }
        }
        else if (PlayerControl.Instance)
        {
            CrossHairNormal();

            // Releasing eases Accuracy back toward MaxAccuracy at the same rate, narrowing spread
            // again.
            PlayerControl.Instance.Accuracy = Mathf.Lerp(PlayerControl.Instance.Accuracy, PlayerControl.Instance.MaxAccuracy, 2 * Time.deltaTime);
        }
    }

    private void CrossHairBigger(float BiggerTo = 78f) {
        if (PlayerControl.Instance)
        {
            // The spread target is capped by MinAccuracy: with MinAccuracy 30 the cap is 70, so
            // the default 78 becomes 70.
            if (BiggerTo > 100f - PlayerControl.Instance.MinAccuracy)
            {
                BiggerTo = 100f - PlayerControl.Instance.MinAccuracy;
            }
            if (BiggerTo < 90f - PlayerControl.Instance.MaxAccuracy)
            {
                BiggerTo = 100f - PlayerControl.Instance.MaxAccuracy;
            }
            // Eases the offset toward the target rather than jumping, so the crosshair opens over
            // several frames.
            CrossHairNumber = Mathf.Lerp(CrossHairNumber, BiggerTo, 2 * Time.deltaTime);

            // Outer pieces sit on the axes, 1 left, 3 right, 2 down and 4 up. Inner markers sit on
            // the diagonals at half the distance, so an offset of 40 gives outer pieces at ±40 and
            // markers at (±20, ±20).
            CrossHair1.anchoredPosition = new Vector2(-CrossHairNumber, 0f);
            CrossHairInner1.anchoredPosition = new Vector2(-CrossHairNumber / 2, -CrossHairNumber / 2);

            CrossHair3.anchoredPosition = new Vector2(+CrossHairNumber, 0f);
            CrossHairInner3.anchoredPosition = new Vector2(CrossHairNumber / 2, CrossHairNumber / 2);

            CrossHair2.anchoredPosition = new Vector2(0, -CrossHairNumber);
            CrossHairInner2.anchoredPosition = new Vector2(-CrossHairNumber / 2, CrossHairNumber / 2);

            CrossHair4.anchoredPosition = new Vector2(0, +CrossHairNumber);
            CrossHairInner4.anchoredPosition = new Vector2(CrossHairNumber / 2, -CrossHairNumber / 2);
        }
    }

    private void CrossHairNormal()
    {
        if (PlayerControl.Instance)
        {
            // The resting offset is 90 - MaxAccuracy; MaxAccuracy 60 settles the crosshair at 30
            // units.
            CrossHairNumber = Mathf.Lerp(CrossHairNumber, 90f - PlayerControl.Instance.MaxAccuracy, 2 * Time.deltaTime);
           
            CrossHair1.anchoredPosition = new Vector2(-CrossHairNumber, 0f);
            CrossHairInner1.anchoredPosition = new Vector2(-CrossHairNumber / 2, -CrossHairNumber / 2);

            CrossHair3.anchoredPosition = new Vector2(+CrossHairNumber, 0f);
            CrossHairInner3.anchoredPosition = new Vector2(CrossHairNumber / 2, CrossHairNumber / 2);

            CrossHair2.anchoredPosition = new Vector2(0, -CrossHairNumber);
            CrossHairInner2.anchoredPosition = new Vector2(-CrossHairNumber / 2, CrossHairNumber / 2);

            CrossHair4.anchoredPosition = new Vector2(0, +CrossHairNumber);
            CrossHairInner4.anchoredPosition = new Vector2(CrossHairNumber / 2, -CrossHairNumber / 2);
        }
    }

    public void FireToAvatar(Ray ray, string Weapoon)
    {
		// Builder mode deals no damage, though the callers have already sent their fire events.
		if (GameInfo.GameMode == "Builder") {
			return;
		}

		RaycastHit hit;
		// Only hits within Range on an object with a Unit component on itself or a parent go
		// further; any other hit does nothing here.
		if (Physics.Raycast(ray, out hit, PlayerControl.Instance.Range) && hit.transform.gameObject.GetComponentInParent<Unit>())
		{
			// The knife hit sound plays for any Unit hit, even a dead, immortal or non-player one,
			// before the bone name is checked.
			if (Weapoon == "Knife")
			{
				PlayerAudio.Instance.HitPlayerKnife();
			}

			// Head hits use 2.4 times Damage, so Damage 50 gives 120. Bones not named in these
			// three groups take no damage.
			if (hit.transform.gameObject.name == "Head") {
				if (hit.transform.gameObject.GetComponentInParent<Unit> ().type == Unit.UnitType.Player && !hit.transform.gameObject.GetComponentInParent<Unit> ().gameObject.GetComponent<AvatarAnim> ().DeathState && !hit.transform.gameObject.GetComponentInParent<Unit> ().gameObject.GetComponent<AvatarAnim>().Immortal) {

					// Outside "DM" mode a hit on an avatar whose ID equals the local PlayerID is
					// dropped, and the return ends the whole method.
					if (GameInfo.GameMode != "DM" && GameInfo.PlayerID == hit.transform.gameObject.GetComponentInParent<Unit> ().gameObject.GetComponent<AvatarAnim>().ID) {
						return;
					}

					// The local kill prediction uses 2.4 times Damage for every weapon, including
					// "Zombie".
					CheckDamageAndActivateRagdoll (hit.transform.gameObject.GetComponentInParent<Unit> ().gameObject, hit, PlayerControl.Instance.Damage*2.4f, Weapoon, headshoot:true);

					// With the "Zombie" weapon, a headshot sends base Damage instead of 2.4x, as a limb
					// hit sends base Damage instead of Damage/1.6.
					if (Weapoon == "Zombie") {
						PhotonServer.Instance.SendDamageToEnemy(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.name.ToString(), hit.transform.gameObject.GetComponentInParent<AvatarAnim>().NamePlayerText.text, PlayerControl.Instance.Damage , Weapoon);
					} else {
						PhotonServer.Instance.SendDamageToEnemy(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.name.ToString(), hit.transform.gameObject.GetComponentInParent<AvatarAnim>().NamePlayerText.text, PlayerControl.Instance.Damage*2.4f, Weapoon, Headshoot: true);
					}
					hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().GetDamage(string.Empty);

					// Head hits alone spawn the BigBang effect, one unit off the bone along the
					// surface normal, destroyed after 0.5 s.
					GameObject BigBang = GameObject.Instantiate (PlayerAnimation.Instance.BigBang);
					BigBang.transform.position = hit.transform.position + hit.normal;
					Destroy (BigBang, 0.5f);

				}
			}
				else if (hit.transform.gameObject.name == "LeftArm" ||
				hit.transform.gameObject.name == "RightArm" ||
				hit.transform.gameObject.name == "LeftUpLeg" ||
				hit.transform.gameObject.name == "RightUpLeg") {

				if (hit.transform.gameObject.GetComponentInParent<Unit> ().type == Unit.UnitType.Player &&
				    !hit.transform.gameObject.GetComponentInParent<Unit> ().gameObject.GetComponent<AvatarAnim> ().DeathState &&
				    !hit.transform.gameObject.GetComponentInParent<Unit> ().gameObject.GetComponent<AvatarAnim>().Immortal) {


					if (GameInfo.GameMode != "DM" && GameInfo.PlayerID == hit.transform.gameObject.GetComponentInParent<Unit> ().gameObject.GetComponent<AvatarAnim>().ID) {
						return;
					}

					// Arms and upper legs take Damage divided by 1.6, so Damage 50 gives 31.25.
					CheckDamageAndActivateRagdoll (hit.transform.gameObject.GetComponentInParent<Unit> ().gameObject, hit, PlayerControl.Instance.Damage/1.6f, Weapoon);
					if (Weapoon == "Zombie") {
						PhotonServer.Instance.SendDamageToEnemy(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.name.ToString(), hit.transform.gameObject.GetComponentInParent<AvatarAnim>().NamePlayerText.text, PlayerControl.Instance.Damage , Weapoon);
					} else {
						PhotonServer.Instance.SendDamageToEnemy(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.name.ToString(), hit.transform.gameObject.GetComponentInParent<AvatarAnim>().NamePlayerText.text, PlayerControl.Instance.Damage/1.6f, Weapoon);
					}
					hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().GetDamage(string.Empty);

				}
			}
				else if (hit.transform.gameObject.name == "Hips" || hit.transform.gameObject.name == "Body")
				{
				if (hit.transform.gameObject.GetComponentInParent<Unit> ().type == Unit.UnitType.Player &&
				    !hit.transform.gameObject.GetComponentInParent<Unit> ().gameObject.GetComponent<AvatarAnim> ().DeathState &&
				    !hit.transform.gameObject.GetComponentInParent<Unit> ().gameObject.GetComponent<AvatarAnim>().Immortal) {


					if (GameInfo.GameMode != "DM" && GameInfo.PlayerID == hit.transform.gameObject.GetComponentInParent<Unit> ().gameObject.GetComponent<AvatarAnim>().ID) {
						return;
					}

					// Hips and body take plain Damage, the same amount locally and on the network.
					CheckDamageAndActivateRagdoll(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject, hit, PlayerControl.Instance.Damage, Weapoon);
					PhotonServer.Instance.SendDamageToEnemy(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.name.ToString(), hit.transform.gameObject.GetComponentInParent<AvatarAnim>().NamePlayerText.text, PlayerControl.Instance.Damage, Weapoon);
					hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().GetDamage(string.Empty);

				}
			}
		}
    }

	/// <summary>
	/// Predicts the result of a hit before the network confirms it. A lethal hit sets DeathState
	/// and ragdolls at once, which the checks in FireToAvatar then use to ignore further hits on
	/// that body.
	/// </summary>
	void CheckDamageAndActivateRagdoll (GameObject MyObject, RaycastHit hit, float Damage, string Weapoon, bool headshoot = false) {

		// The hit marker shows on every damaging hit, lethal or not.
		ActivateCrossHairInner ();

		// An equal value counts as lethal: Life 40 against Damage 40 is a kill.
		if (MyObject.GetComponent<Unit>().Life <= Damage)
        {
            MyObject.GetComponent<AvatarAnim>().DeathState = true;
            MyObject.GetComponent<AvatarAnim>().ActivateRagdoll();

            // The impulse shrinks for big hits: Damage 120 gives 120/25 = 4.8, while Damage 50
            // gives 50/5 = 10.
            if (Damage > 100)
            {
                // The force goes along the shot. It relies on the hit bone having a Rigidbody.
                hit.transform.gameObject.GetComponent<Rigidbody>().AddForce(Camera.main.transform.forward * Damage / 25, ForceMode.Impulse);
            }
            else
            {
                hit.transform.gameObject.GetComponent<Rigidbody>().AddForce(Camera.main.transform.forward * Damage / 5, ForceMode.Impulse);
            }
			
			// A headshot kill with no PShop instance falls through to the plain kill branch, so it
			// is counted and sounded as a body kill.
			if (headshoot && PShop.Instance) {
				PShop.Instance.AddToUserData (DataType.HeadShots, 1);
				if (LevelAnalytics.Instance) 
					LevelAnalytics.Instance.LogHeadshootWeapoon (Weapoon);
				// These four names count as melee; a melee headshot kill adds a knife kill and
				// plays no headshot sound.
				if (Weapoon == "Knife" || Weapoon == "Karambit" || Weapoon == "Katana" || Weapoon == "Hatchet") {
					Achivments.Instance.AddKnifeKill ();
				} else {
					// The headshot sound plays only when AddKill returns false.
					if (!Achivments.Instance.AddKill ()) {
						PlayerAudio.Instance.HeadShoot ();
					}
				}
			} else {
				// A plain melee kill logs no kill weapon, while other plain kills log the weapon
				// before adding a kill.
				if (Weapoon == "Knife" || Weapoon == "Karambit" || Weapoon == "Katana" || Weapoon == "Hatchet") {
					PlayerAudio.Instance.KillKnife ();
					Achivments.Instance.AddKnifeKill ();
				} else {
					PlayerAudio.Instance.DeathSimply ();
					if (LevelAnalytics.Instance)
						LevelAnalytics.Instance.LogKillWeapoon (Weapoon);
					Achivments.Instance.AddKill ();
				}
			}
			// Every predicted kill, headshot or not, logs the map with the weapon when analytics
			// exist.
			if (LevelAnalytics.Instance)
				LevelAnalytics.Instance.LogKillMap (GameInfo.GameMap, Weapoon);
		}
		else
		{
			// Non-lethal hits play only a sound; the damage itself travels through
			// SendDamageToEnemy.
			if (headshoot) {
				PlayerAudio.Instance.HitHead ();
			} else {
				PlayerAudio.Instance.BodyShoot ();
			}
		}

	}

    /// <summary>
    /// Shows all four markers and schedules their hiding by method name 0.3 s later.
    /// </summary>
    public void ActivateCrossHairInner() {
        CrossHairInner1.localScale = new Vector3(1f, 1f, 1f);
        CrossHairInner2.localScale = new Vector3(1f, 1f, 1f);
        CrossHairInner3.localScale = new Vector3(1f, 1f, 1f);
        CrossHairInner4.localScale = new Vector3(1f, 1f, 1f);
        Invoke("DeActivateCrossHairInner", 0.3f);
    }

    /// <summary>
    /// Zero scale hides the markers while their objects stay active, so the crosshair methods keep
    /// moving them.
    /// </summary>
    public void DeActivateCrossHairInner() {
        CrossHairInner1.localScale = new Vector3(0f, 0f, 0f);
        CrossHairInner2.localScale = new Vector3(0f, 0f, 0f);
        CrossHairInner3.localScale = new Vector3(0f, 0f, 0f);
        CrossHairInner4.localScale = new Vector3(0f, 0f, 0f);
    }
}
