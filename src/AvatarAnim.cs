/*
 * Drives a character body from values that other code writes into its public fields. Each frame
 * while alive, Update eases the transform toward PositionPlayer, bends the chest toward
 * RotationChest and feeds the Animator's Turn and Speed from the frame-to-frame movement
 * direction. PlayAnim is the single entry point for string commands: it makes sure InitAvatar has
 * run, fires an Animator trigger, shows the matching weapon object and records the command in
 * PlayerAnimation. "Fire" and "Reload" then play sounds, muzzle flashes and bullets for whichever
 * weapon objects are active, and SetIdle hides them all again. Death halts the Update movement,
 * and ActivateRagdoll hands the bones over to physics.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarAnim : MonoBehaviour
{
    /// <summary>
    /// Cached lazily by InitAvatar. PlayAnim and Death rely on it being set, and InitAvatar uses
    /// its null state as the run-once guard.
    /// </summary>
    private Animator AvatarAnimator;
    public PlayerSkin AvatarSkin;
    /// <summary>
    /// Like every Rigidbody under this object, this body is made kinematic by
    /// ActivateDeactivateRagdoll and dynamic by ActivateRagdoll.
    /// </summary>
    public Rigidbody MainBody;
    public Material Counter;
    public Material ZombieM;
    public Material ZombiePapaM;
    /// <summary>
    /// Compared with "Terror" to start the zombie sound loop, to choose the red or blue block in
    /// "EmptyHand", and to pick the zombie hit sound in "Fire".
    /// </summary>
    public string ID;
    public GameObject NamePlayerCanvas;
    public GameObject PistolGO;
    public GameObject RifleGO;
    public GameObject RifleModGO;
    public GameObject ShotgunGO;
    public GameObject SniperGO;
    public GameObject KnifeGO;
    public GameObject KarambitGO;
    public GameObject MP5GO;
    public GameObject MP5ModGO;
    public GameObject GrenadeGO;
    public GameObject M14GO;
    public GameObject M14ModGO;
    public GameObject SpasGO;
    public GameObject NewPistolGO;
    public GameObject DEGO;
    public GameObject HatchetGO;
    public GameObject KatanaGO;
    public GameObject UZIGO;
    public GameObject UZIModGO;
    public GameObject BazookaGO;
    public GameObject BlockRedGO;
    public GameObject BlockBlueGO;
    public GameObject AKSUGO;
    public GameObject SWDGO;
    /// <summary>
    /// The End* and *End objects are muzzle points. "Fire" spawns the flash and the bullets at the
    /// one that belongs to the active weapon, and parents the flash to it.
    /// </summary>
    public GameObject EndPistol;
    public GameObject EndDE;
    public GameObject EndRifle;
    public GameObject EndRifleMod;
    public GameObject EndShotgun;
    public GameObject EndSniper;
    public GameObject EndMP5;
    public GameObject EndM14;
    public GameObject EndMP5Mod;
    public GameObject EndM14Mod;
    public GameObject EndSpas;
    public GameObject EndNewPistol;
    public GameObject EndUZI;
    public GameObject EndUZIMod;
    /// <summary>
    /// Base rotation for the shotgun pellets; the per-pellet random spread is applied on top of it.
    /// </summary>
    public GameObject BulletRotEnd;
    public GameObject AKSUEnd;
    public GameObject SWDEnd;
    public string PlayerID = "-0";
    public AudioSource PistolReload;
    public AudioSource RifleReload;
    public AudioSource SniperReload;
    public AudioSource SWDReload;
    public AudioSource MP5Reload;
    public AudioSource ShotgunReload;
    public AudioSource M14Reload;
    public AudioSource SpasReload;
    public AudioSource NewPistolReload;
    public AudioSource DeathSound;
    /// <summary>
    /// Shared by the periodic zombie groans and the hit sounds in "Fire". Neither one interrupts a
    /// clip that is still playing.
    /// </summary>
    public AudioSource ZombieHitAS;
    /// <summary>
    /// Walk picks a random clip from this array whenever the body moves and FootstepsAS is idle, so
    /// it must not be empty then.
    /// </summary>
    public AudioClip[] Footsteps;
    /// <summary>
    /// Indexed with Random.Range(0, 3), which returns 0, 1 or 2, so this array needs at least three
    /// clips.
    /// </summary>
    public AudioClip[] ZombieSND;
    public AudioClip[] ZombieHitSND;
    public AudioSource FootstepsAS;
    /// <summary>
    /// "Fire" picks Random.Range(0, 3), so at least three flash prefabs are needed. Element 0 being
    /// assigned is the only check made before spawning.
    /// </summary>
    public GameObject[] Flashes;
    public GameObject Bullet;
    public GameObject Grenade;
    public GameObject Rocket;
    public GameObject GobGO;
    public GameObject SmallBang;
    public SkinnedMeshRenderer PlayerMesh;
    /// <summary>
    /// Target position written from outside. Update only eases toward it and never jumps straight
    /// to it.
    /// </summary>
    public Vector3 PositionPlayer;
    /// <summary>
    /// Transform position at the end of the previous Update, used to get this frame's movement
    /// direction.
    /// </summary>
    public Vector3 PrevPosition;
    public Vector3 Velocity;
    public Quaternion RotationPlayer;
    public GameObject PlayerChest;
    public Text NamePlayerText;
    /// <summary>
    /// Scales the Lerp rate in Update. For example, with 10 at 60 fps, t = 10/60 ≈ 0.17, so each
    /// frame covers about 17% of the remaining gap. Vector3.Lerp clamps t, so values where Treshold
    /// * deltaTime exceeds 1 snap straight to the target.
    /// </summary>
    public float Treshold;
    public float TempTime;
    public float TempColorTime;
    /// <summary>
    /// Smoothed chest angle applied to the chest bone. "Fire" also uses it, negated, as the pitch
    /// of each bullet, so shots follow the chest bend.
    /// </summary>
    public float tempRotationChest;
    public float RotationChest;
    public int XP;
    /// <summary>
    /// One-shot request flag. Update turns it into PlayAnim("Fire") and then clears it, so each set
    /// produces a single shot.
    /// </summary>
    public bool Fire;
    /// <summary>
    /// Holds the last command PlayAnim accepted, such as "Rifle", "Fire" or "Idle". "Jump" leaves
    /// it unchanged.
    /// </summary>
    public string PlayerAnimation = string.Empty;
    public bool FirstStart = true;
    public bool ColorAvatar;
    public bool ShowNickname;
    /// <summary>
    /// Once true, Update stops moving, bending and walking the body, so it stays wherever it was
    /// when Death ran.
    /// </summary>
    public bool DeathState;
    public bool Zombie;
    public bool ZombiePapa;
    /// <summary>
    /// Starts true and is cleared by GetOffImmortal three seconds after Start.
    /// </summary>
    public bool Immortal = true;

    /// <summary>
    /// Stores the spawn pose as the interpolation target so the body does not slide toward the
    /// origin. It makes the bones kinematic, hides the name canvas by scaling it to zero, and
    /// schedules the end of immortality.
    /// </summary>
    private void Start()
    {
        TempTime = Time.time;
        PositionPlayer = transform.position;
        RotationPlayer = transform.rotation;
        ActivateDeactivateRagdoll();
        NamePlayerCanvas.transform.localScale = new Vector3(0, 0, 0);
        // The groan loop starts only for a "Terror" body in these two modes. It is checked once
        // here, so a body that turns into a zombie later does not start it from this call.
        if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie")
        {
            if (ID == "Terror")
            {
                ZombieSound();
            }
        }
        Invoke("GetOffImmortal", 3);
    }
    private void Update()
    {
        // Movement, chest bend, walking and the Fire flag are all skipped after Death.
        if (!DeathState)
        {
            transform.position = Vector3.Lerp(transform.position, PositionPlayer, Treshold * Time.deltaTime);
            tempRotationChest = Mathf.LerpAngle(tempRotationChest, RotationChest, Time.deltaTime * 5);
            // Only the lower bound is clamped. The chest can bend down no further than -45
            // degrees, while positive angles pass through unchanged.
            if (tempRotationChest <= -45)
            {
                tempRotationChest = -45;
            }
            PlayerChest.transform.localEulerAngles = new Vector3(0, 0, tempRotationChest);
            // The difference is normalized, so its squared length is 1 for any real movement and 0
            // when the body stands still, because Unity returns a zero vector when normalizing a
            // near-zero one. The 0.3 test therefore only separates moving from still. Walk
            // receives a direction, not a speed.
            Velocity = transform.position - PrevPosition;
            Velocity = Velocity.normalized;
            PrevPosition = transform.position;
            if (Velocity.sqrMagnitude > 0.3f)
            {
                Walk(Velocity);
            }
            else
            {
                // Passing zero lets the Animator's Turn and Speed damp back to 0 and keeps new
                // footstep clips from starting.
                Walk(new Vector3(0, 0, 0));
            }
            if (Fire)
            {
                PlayAnim("Fire");
                Fire = false;
            }
        }
    }
    /// <summary>
    /// Reschedules itself every 5 to 7 seconds with Invoke, so after the first call it keeps
    /// running until the object is destroyed or the invoke is cancelled. When the source is busy,
    /// that cycle is simply skipped.
    /// </summary>
    public void ZombieSound()
    {
        int random = Random.Range(0, 3);
        if (ZombieSND[0])
        {
            if (!ZombieHitAS.isPlaying)
            {
                ZombieHitAS.clip = ZombieSND[random];
                ZombieHitAS.Play();
            }
        }
        Invoke("ZombieSound", Random.Range(5f, 7f));
    }
    /// <summary>
    /// Applies the zombie material and sets Life on the Unit component of the same object,
    /// according to GameInfo.GameMode. In Infection a plain zombie gets 400 and a ZombiePapa gets
    /// 800. In Zombie and Invasion every zombie gets 200. Non-zombies and other modes are left
    /// untouched, and nothing is reverted.
    /// </summary>
    public void CheckZombie()
    {
        if (GameInfo.GameMode == "Infection")
        {
            if (Zombie && !ZombiePapa)
            {
                PlayerMesh.material = ZombieM;
                GetComponent<Unit>().Life = 400;
            }
            else if (Zombie && ZombiePapa)
            {
                PlayerMesh.material = ZombiePapaM;
                GetComponent<Unit>().Life = 800;
            }
        }
        else if (GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
        {
            if (Zombie)
            {
                PlayerMesh.material = ZombieM;
                GetComponent<Unit>().Life = 200;
            }
        }
    }
    /// <summary>
    /// Runs its body only while AvatarAnimator is unset, which makes it idempotent. The first
    /// PlayAnim call therefore caches the Animator and footstep source, resets the bones to
    /// kinematic and hides every weapon before applying its own command.
    /// </summary>
    public void InitAvatar()
    {
        if (!AvatarAnimator)
        {
            AvatarAnimator = GetComponentInChildren<Animator>();
            FootstepsAS = GetComponent<AudioSource>();
            ActivateDeactivateRagdoll();
            SetIdle();
        }
    }

    /// <summary>
    /// Spawns the prefab and gives it the impulse as an instant, mass-scaled change of velocity.
    /// The prefab needs a Rigidbody on its root. LaunchRocket and Gob below follow the same pattern
    /// with their own prefabs.
    /// </summary>
    public void ThrowGrenade(Vector3 PositionOfGrenade, Quaternion RotationOfGrenade, Vector3 Impulse)
    {
        var ThrownGrenade = Instantiate(Grenade, PositionOfGrenade, RotationOfGrenade) as GameObject;
        ThrownGrenade.GetComponent<Rigidbody>().AddForce(Impulse, ForceMode.Impulse);
    }
    public void LaunchRocket(Vector3 PositionOfRocket, Quaternion RotationOfRocket, Vector3 Impulse)
    {
        var LaunchedRocket = Instantiate(Rocket, PositionOfRocket, RotationOfRocket) as GameObject;
        LaunchedRocket.GetComponent<Rigidbody>().AddForce(Impulse, ForceMode.Impulse);
    }
    public void Gob(Vector3 PositionOfGob, Quaternion RotationOfGob, Vector3 Impulse)
    {
        var GobG = Instantiate(GobGO, PositionOfGob, RotationOfGob) as GameObject;
        GobG.GetComponent<Rigidbody>().AddForce(Impulse, ForceMode.Impulse);
    }

    /// <summary>
    /// Spawns a short-lived hit effect 1.8 units above the pivot and destroys it after half a
    /// second. Calls with "Suicided" produce no effect, and the default empty string does produce
    /// one.
    /// </summary>
    public void GetDamage(string Weapoon = "")
    {
        if (Weapoon != "Suicided")
        {
            GameObject SmallBangGO = GameObject.Instantiate(SmallBang);
            SmallBangGO.transform.position = gameObject.transform.position + new Vector3(0, 1.8f, 0);
            Destroy(SmallBangGO, 0.5f);
        }
    }
    public void GetOffImmortal()
    {
        Immortal = false;
    }
    public void SetColorMeshNormal()
    {
        PlayerMesh.material.color = Color.white;
    }
    /// <summary>
    /// Converts a world-space direction into Animator Turn and Speed values. Turn is the angle in
    /// radians from the local forward axis. For example, a local move of (1,0,0) gives atan2(1,0) ≈
    /// 1.57, which is clamped to 0.8, while forward is 0. Moving straight back, (0,0,-1), gives
    /// atan2(0,-1) ≈ 3.14, clamped to 0.8, with forward clamped to -0.8.
    /// </summary>
    public void Walk(Vector3 move)
    {
        if (move.magnitude > 1f) move.Normalize();
        // The direction has to be local so that x means sideways and z means forward relative to
        // the body's facing.
        move = transform.InverseTransformDirection(move);
        float turnAmount = Mathf.Atan2(move.x, move.z);
        if (turnAmount >= 0.8f)
        {
            turnAmount = 0.8f;
        }
        else if (turnAmount <= -0.8f)
        {
            turnAmount = -0.8f;
        }
        float WalkForward = move.z;
        if (WalkForward >= 0.8f)
        {
            WalkForward = 0.8f;
        }else if (WalkForward < -0.8f)
        {
            WalkForward = -0.8f;
        }
        // The 0.1 second damp time eases each parameter toward its target over several frames
        // instead of snapping. The Animator is looked up again on every call rather than read from
        // the cached field.
        GetComponentInChildren<Animator>().SetFloat("Turn", turnAmount, 0.1f, Time.deltaTime);
        GetComponentInChildren<Animator>().SetFloat("Speed", WalkForward, 0.1f, Time.deltaTime);
        // Footsteps play whenever there is any sideways or forward component, and a new random
        // clip starts only after the previous one ends.
        if (move.z != 0 || move.x != 0)
        {
            if (!FootstepsAS.isPlaying)
            {
                FootstepsAS.clip = Footsteps[Random.Range(0, Footsteps.Length)];
                FootstepsAS.Play();
            }
        }
    }

    public void Death()
    {
        // The trigger is set only if InitAvatar has already cached the Animator. DeathState is set
        // either way.
        if (AvatarAnimator)
        {
            AvatarAnimator.SetTrigger("Death");
        }
        DeathState = true;
    }

    /// <summary>
    /// Makes every Rigidbody in the hierarchy kinematic, the root included, so the animation drives
    /// the bones. It then turns the child Animator back on if it was off, which undoes
    /// ActivateRagdoll.
    /// </summary>
    public void ActivateDeactivateRagdoll()
    {
        Rigidbody[] AllRagdollParts = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody Part in AllRagdollParts)
        {
            Part.isKinematic = true;
        }

        if (!GetComponentInChildren<Animator>().isActiveAndEnabled)
        {
            GetComponentInChildren<Animator>().enabled = true;
        }
    }
    /// <summary>
    /// Only acts while the Animator is active, so a second call does nothing. It hands the bones to
    /// physics, enables each part's Collider (which every Rigidbody object must have) and hides the
    /// name text.
    /// </summary>
    public void ActivateRagdoll()
    {
        if (GetComponentInChildren<Animator>().isActiveAndEnabled)
        {
            GetComponentInChildren<Animator>().enabled = false;
            NamePlayerText.enabled = false;
            Rigidbody[] AllRagdollParts = GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody Part in AllRagdollParts)
            {
                Part.isKinematic = false;
                Part.gameObject.GetComponent<Collider>().enabled = true;
            }
        }
    }
    /// <summary>
    /// Weapon commands only switch their own object on; only "Idle" hides the others. Callers must
    /// send "Idle" between weapon changes, because "Fire" and "Reload" act on whatever objects are
    /// still active. Several weapons share one Animator trigger, such as "Pistol", "Rifle", "Knife"
    /// or "Meele", and differ only in the object shown.
    /// </summary>
    public void PlayAnim(string anim)
    {
        InitAvatar();
        if (anim == "Idle")
        {
            SetIdle();
        }
        else if (anim == "Zombie")
        {
            AvatarAnimator.SetTrigger("Zombie");
            PlayerAnimation = "Zombie";
        }
        else if (anim == "Gob")
        {
            // Uses the same "Zombie" trigger as the branch above; only the recorded
            // PlayerAnimation differs.
            AvatarAnimator.SetTrigger("Zombie");
            PlayerAnimation = "Gob";
        }
        else if (anim == "UZI")
        {
            AvatarAnimator.SetTrigger("Pistol");
            UZIGO.SetActive(true);
            PlayerAnimation = "UZI";
        }
        else if (anim == "UZIMod")
        {
            AvatarAnimator.SetTrigger("Rifle");
            UZIModGO.SetActive(true);
            PlayerAnimation = "UZIMod";
        }
        else if (anim == "Pistol")
        {
            AvatarAnimator.SetTrigger("Pistol");
            PistolGO.SetActive(true);
            PlayerAnimation = "Pistol";
        }
        else if (anim == "Glok")
        {
            AvatarAnimator.SetTrigger("Pistol");
            NewPistolGO.SetActive(true);
            PlayerAnimation = "Glok";
        }
        else if (anim == "DesertEagle")
        {
            AvatarAnimator.SetTrigger("Pistol");
            DEGO.SetActive(true);
            PlayerAnimation = "DesertEagle";
        }
        else if (anim == "Bazooka")
        {
            AvatarAnimator.SetTrigger("Rifle");
            BazookaGO.SetActive(true);
            PlayerAnimation = "Bazooka";
        }
        else if (anim == "Rifle")
        {
            AvatarAnimator.SetTrigger("Rifle");
            RifleGO.SetActive(true);
            PlayerAnimation = "Rifle";
        }
        else if (anim == "AKSU")
        {
            AvatarAnimator.SetTrigger("Rifle");
            AKSUGO.SetActive(true);
            PlayerAnimation = "AKSU";
        }
        else if (anim == "SWD")
        {
            AvatarAnimator.SetTrigger("Rifle");
            SWDGO.SetActive(true);
            PlayerAnimation = "SWD";
        }
        else if (anim == "RifleMod")
        {
            AvatarAnimator.SetTrigger("Rifle");
            RifleModGO.SetActive(true);
            PlayerAnimation = "RifleMod";
        }
        else if (anim == "M14")
        {
            AvatarAnimator.SetTrigger("Rifle");
            M14GO.SetActive(true);
            PlayerAnimation = "M14";
        }
        else if (anim == "M14Mod")
        {
            AvatarAnimator.SetTrigger("Rifle");
            M14ModGO.SetActive(true);
            PlayerAnimation = "M14Mod";
        }
        else if (anim == "Shotgun")
        {
            AvatarAnimator.SetTrigger("Rifle");
            ShotgunGO.SetActive(true);
            PlayerAnimation = "Shotgun";
        }
        else if (anim == "ShotgunBloky")
        {
            AvatarAnimator.SetTrigger("Rifle");
            SpasGO.SetActive(true);
            PlayerAnimation = "ShotgunBloky";
        }
        else if (anim == "Sniper")
        {
            AvatarAnimator.SetTrigger("Rifle");
            SniperGO.SetActive(true);
            PlayerAnimation = "Sniper";
        }
        else if (anim == "MP5")
        {
            AvatarAnimator.SetTrigger("Rifle");
            MP5GO.SetActive(true);
            PlayerAnimation = "MP5";
        }
        else if (anim == "MP5Mod")
        {
            AvatarAnimator.SetTrigger("Rifle");
            MP5ModGO.SetActive(true);
            PlayerAnimation = "MP5Mod";
        }
        else if (anim == "Knife")
        {
            AvatarAnimator.SetTrigger("Knife");
            KnifeGO.SetActive(true);
            PlayerAnimation = "Knife";
        }
        else if (anim == "Karambit")
        {
            AvatarAnimator.SetTrigger("Knife");
            KarambitGO.SetActive(true);
            PlayerAnimation = "Karambit";
        }
        else if (anim == "Hatchet")
        {
            AvatarAnimator.SetTrigger("Meele");
            HatchetGO.SetActive(true);
            PlayerAnimation = "Hatchet";
        }
        else if (anim == "Katana")
        {
            AvatarAnimator.SetTrigger("Meele");
            KatanaGO.SetActive(true);
            PlayerAnimation = "Katana";
        }
        else if (anim == "EmptyHand")
        {
            AvatarAnimator.SetTrigger("EmptyHand");
            PlayerAnimation = "EmptyHand";
            // The block colour follows the ID: red for "Terror", blue for any other value.
            if (ID == "Terror")
            {
                BlockRedGO.SetActive(true);
            }
            else
            {
                BlockBlueGO.SetActive(true);
            }
        }
        else if (anim == "Grenade")
        {
            // Grenade reuses the "Pistol" pose.
            AvatarAnimator.SetTrigger("Pistol");
            GrenadeGO.SetActive(true);
            PlayerAnimation = "Grenade";
        }
        else if (anim == "Fire")
        {
            AvatarAnimator.SetTrigger("Fire");
            PlayerAnimation = "Fire";
            if (PistolGO.activeSelf)
            {
                PistolGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndPistol.transform.position, EndPistol.transform.rotation);
                    flash.transform.SetParent(EndPistol.transform);
                    Destroy(flash, 0.1f);
                }
                // The bullet's pitch is the negated smoothed chest angle and its yaw is the body's
                // local yaw, so it leaves along the current aim rather than along the muzzle's own
                // rotation.
                GameObject BulletGO = (GameObject)Instantiate(Bullet, EndPistol.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (NewPistolGO.activeSelf)
            {
                NewPistolGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndNewPistol.transform.position, EndNewPistol.transform.rotation);
                    flash.transform.SetParent(EndNewPistol.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, EndNewPistol.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (DEGO.activeSelf)
            {
                DEGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndDE.transform.position, EndDE.transform.rotation);
                    flash.transform.SetParent(EndDE.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, EndDE.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (UZIGO.activeSelf)
            {
                UZIGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndUZI.transform.position, EndUZI.transform.rotation);
                    flash.transform.SetParent(EndUZI.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, EndUZI.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (UZIModGO.activeSelf)
            {
                UZIModGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndUZIMod.transform.position, EndUZIMod.transform.rotation);
                    flash.transform.SetParent(EndUZIMod.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, EndUZIMod.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (RifleGO.activeSelf)
            {
                RifleGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndRifle.transform.position, EndRifle.transform.rotation);
                    flash.transform.SetParent(EndRifle.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, EndRifle.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (AKSUGO.activeSelf)
            {
                AKSUGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], AKSUEnd.transform.position, AKSUEnd.transform.rotation);
                    flash.transform.SetParent(AKSUEnd.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, AKSUEnd.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (SWDGO.activeSelf)
            {
                SWDGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], SWDEnd.transform.position, SWDEnd.transform.rotation);
                    flash.transform.SetParent(SWDEnd.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, SWDEnd.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (RifleModGO.activeSelf)
            {
                RifleModGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndRifleMod.transform.position, EndRifleMod.transform.rotation);
                    flash.transform.SetParent(EndRifleMod.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, EndRifleMod.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (M14GO.activeSelf)
            {
                M14GO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndM14.transform.position, EndM14.transform.rotation);
                    flash.transform.SetParent(EndM14.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, EndM14.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (M14ModGO.activeSelf)
            {
                M14ModGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndM14Mod.transform.position, EndM14Mod.transform.rotation);
                    flash.transform.SetParent(EndM14Mod.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, EndM14Mod.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (ShotgunGO.activeSelf)
            {
                ShotgunGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndShotgun.transform.position, EndShotgun.transform.rotation);
                    flash.transform.SetParent(EndShotgun.transform);
                    Destroy(flash, 0.1f);
                }
                // The count runs from 5 down to 0, giving six pellets. Each is rotated by a random
                // -10 to 10 degrees on every axis relative to BulletRotEnd, not relative to the
                // chest aim.
                for (int i = 5; i >= 0; i--)
                {
                    GameObject BulletGO = (GameObject)Instantiate(Bullet, EndShotgun.transform.position, BulletRotEnd.transform.rotation * Quaternion.Euler(Random.Range(-10f, 10f), Random.Range(-10f, 10f), Random.Range(-10f, 10f)));
                    Destroy(BulletGO, 0.2f);
                }
            }
            else if (SpasGO.activeSelf)
            {
                SpasGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndSpas.transform.position, EndSpas.transform.rotation);
                    flash.transform.SetParent(EndSpas.transform);
                    Destroy(flash, 0.1f);
                }
                for (int i = 5; i >= 0; i--)
                {
                    GameObject BulletGO = (GameObject)Instantiate(Bullet, EndSpas.transform.position, BulletRotEnd.transform.rotation * Quaternion.Euler(Random.Range(-10f, 10f), Random.Range(-10f, 10f), Random.Range(-10f, 10f)));
                    Destroy(BulletGO, 0.2f);
                }
            }
            else if (SniperGO.activeSelf)
            {
                SniperGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    // Unlike the other weapons, the sniper flash is aimed with the chest and body
                    // rotation instead of the muzzle rotation.
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndSniper.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                    flash.transform.SetParent(EndSniper.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, EndSniper.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (MP5GO.activeSelf)
            {
                MP5GO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndMP5.transform.position, EndMP5.transform.rotation);
                    flash.transform.SetParent(EndMP5.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, EndMP5.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (MP5ModGO.activeSelf)
            {
                MP5ModGO.GetComponent<AudioSource>().Play();
                if (Flashes[0])
                {
                    GameObject flash = (GameObject)Instantiate(Flashes[Random.Range(0, 3)], EndMP5Mod.transform.position, EndMP5Mod.transform.rotation);
                    flash.transform.SetParent(EndMP5Mod.transform);
                    Destroy(flash, 0.1f);
                }
                GameObject BulletGO = (GameObject)Instantiate(Bullet, EndMP5Mod.transform.position, Quaternion.Euler(-tempRotationChest, transform.localEulerAngles.y, 0));
                Destroy(BulletGO, 0.2f);
            }
            else if (KnifeGO.activeSelf)
            {
                // Melee, grenade and bazooka only play their sound here. No flash or bullet is
                // spawned for them.
                KnifeGO.GetComponent<AudioSource>().Play();
            }
            else if (KarambitGO.activeSelf)
            {
                KarambitGO.GetComponent<AudioSource>().Play();
            }
            else if (HatchetGO.activeSelf)
            {
                HatchetGO.GetComponent<AudioSource>().Play();
            }
            else if (KatanaGO.activeSelf)
            {
                KatanaGO.GetComponent<AudioSource>().Play();
            }
            else if (GrenadeGO.activeSelf)
            {
                GrenadeGO.GetComponent<AudioSource>().Play();
            }
            else if (BazookaGO.activeSelf)
            {
                BazookaGO.GetComponent<AudioSource>().Play();
            }
            else if (ID == "Terror")
            {
                if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Invasion" || GameInfo.GameMode == "Zombie")
                {
                    int random = Random.Range(0, 3);
                    if (ZombieHitSND[0])
                    {
                        if (!ZombieHitAS.isPlaying)
                        {
                            ZombieHitAS.clip = ZombieHitSND[random];
                            ZombieHitAS.Play();
                        }
                    }
                }
            }
        }
        else if (anim == "Reload")
        {
            // Unlike "Fire", these are independent checks, so every active weapon plays its reload
            // sound. Some weapons share clips: AKSU and RifleMod use RifleReload, while UZI,
            // UZIMod and M14Mod use M14Reload. DE, bazooka, melee and grenade play none, but the
            // trigger is still set.
            AvatarAnimator.SetTrigger("Reload");
            PlayerAnimation = "Reload";
            if (PistolGO.activeSelf)
            {
                PistolReload.Play();
            }
            if (NewPistolGO.activeSelf)
            {
                NewPistolReload.Play();
            }
            if (RifleGO.activeSelf)
            {
                RifleReload.Play();
            }
            if (AKSUGO.activeSelf)
            {
                RifleReload.Play();
            }
            if (SWDGO.activeSelf)
            {
                SWDReload.Play();
            }
            if (M14GO.activeSelf)
            {
                M14Reload.Play();
            }
            if (MP5GO.activeSelf)
            {
                MP5Reload.Play();
            }
            if (UZIGO.activeSelf)
            {
                M14Reload.Play();
            }
            if (RifleModGO.activeSelf)
            {
                RifleReload.Play();
            }
            if (M14ModGO.activeSelf)
            {
                M14Reload.Play();
            }
            if (MP5ModGO.activeSelf)
            {
                MP5Reload.Play();
            }
            if (UZIModGO.activeSelf)
            {
                M14Reload.Play();
            }
            if (SniperGO.activeSelf)
            {
                SniperReload.Play();
            }
            if (ShotgunGO.activeSelf)
            {
                ShotgunReload.Play();
            }
            if (SpasGO.activeSelf)
            {
                SpasReload.Play();
            }
        }
        else if (anim == "Jump")
        {
            AvatarAnimator.SetTrigger("Jump");
        }
    }
    /// <summary>
    /// Hides every weapon and block object, skipping any that is unassigned, and records "Idle". It
    /// sets no Animator trigger, so the pose changes only through whatever trigger comes next.
    /// </summary>
    public void SetIdle()
    {
        PlayerAnimation = "Idle";
        if (NewPistolGO)
        {
            NewPistolGO.SetActive(false);
        }
        if (PistolGO)
        {
            PistolGO.SetActive(false);
        }
        if (DEGO)
        {
            DEGO.SetActive(false);
        }
        if (ShotgunGO)
        {
            ShotgunGO.SetActive(false);
        }
        if (SpasGO)
        {
            SpasGO.SetActive(false);
        }
        if (SniperGO)
        {
            SniperGO.SetActive(false);
        }
        if (KnifeGO)
        {
            KnifeGO.SetActive(false);
        }
        if (KarambitGO)
        {
            KarambitGO.SetActive(false);
        }
        if (HatchetGO)
        {
            HatchetGO.SetActive(false);
        }
        if (KatanaGO)
        {
            KatanaGO.SetActive(false);
        }
        if (RifleGO)
        {
            RifleGO.SetActive(false);
        }
        if (AKSUGO)
        {
            AKSUGO.SetActive(false);
        }
        if (SWDGO)
        {
            SWDGO.SetActive(false);
        }
        if (M14GO)
        {
            M14GO.SetActive(false);
        }
        if (MP5GO)
        {
            MP5GO.SetActive(false);
        }
        if (UZIGO)
        {
            UZIGO.SetActive(false);
        }
        if (RifleModGO)
        {
            RifleModGO.SetActive(false);
        }
        if (M14ModGO)
        {
            M14ModGO.SetActive(false);
        }
        if (MP5ModGO)
        {
            MP5ModGO.SetActive(false);
        }
        if (UZIModGO)
        {
            UZIModGO.SetActive(false);
        }
        if (GrenadeGO)
        {
            GrenadeGO.SetActive(false);
        }
        if (BazookaGO)
        {
            BazookaGO.SetActive(false);
        }
        if (BlockBlueGO)
        {
            BlockBlueGO.SetActive(false);
        }
        if (BlockRedGO)
        {
            BlockRedGO.SetActive(false);
        }
    }
}
