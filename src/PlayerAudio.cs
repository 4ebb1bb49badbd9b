/*
 * Plays the player's sound effects for gunfire, reloads, hits, knife use, falls, deaths and zombie
 * groans. Start publishes the component as Instance and, in zombie mode, starts a self-repeating
 * groan loop. Fire and Reload check which weapon object of PlayerAnimation.Instance is active and
 * play that weapon's own AudioSource or its reload clip on ReloadAS; the other methods load a clip
 * into one of several shared AudioSources and play it. Sounds that share a source cut each other
 * off, so the choice of source decides which sounds can overlap. Most methods do nothing when
 * their clip is unassigned.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayerAudio : MonoBehaviour 
{
	public AudioClip M4Reload;
	public AudioClip M4ModReload;
	public AudioClip NoAmmoSND;
	public AudioClip BodyShootSND;
	public AudioClip BodyShoot2SND;
	public AudioClip HeadShootSND;
	public AudioClip PlayerGetDamageSND;
	public AudioClip PistolReload;
	public AudioClip PistolGlokReload;
	public AudioClip PistolDEReload;
	public AudioClip RifleReload;
	public AudioClip ShotgunReload;
	public AudioClip ShotgunBlokyReload;
	public AudioClip SniperReload;
	public AudioClip SWDReload;
	public AudioClip MP5Reload;
	public AudioClip UZIReload;
	public AudioClip BazookaReload;
	public AudioClip JumpStart;
	public AudioClip JumpEnd;
	public AudioClip GetKnifeSND;
	public AudioClip KillKnifeSND;
	public AudioClip HitPlayerKnifeSND;
	public AudioClip HitBlockKnifeSND;
	public AudioClip FallDownSND;
	public AudioClip HitHeadSND;
	public AudioClip Death1SND;
	public AudioClip Death2SND;
	public AudioClip Death3SND;
	public AudioClip ZombieDeath;
	public AudioClip[] Footsteps;
	/// <summary>
	/// ZombieSound indexes this array from 0 to 2, so it needs at least three clips.
	/// </summary>
	public AudioClip[] ZombieSND;
	/// <summary>
	/// Fire picks one of these at random for the zombie hands, so it needs at least one clip.
	/// </summary>
	public AudioClip[] ZombieHit;
	public AudioSource FootstepsAS;
	/// <summary>
	/// AdditionalAS carries body hits, damage taken, knife hits on the player and head hits, each
	/// replacing whatever it was playing.
	/// </summary>
	public AudioSource AdditionalAS;
	public AudioSource ReloadAS;
	/// <summary>
	/// AdditionalAS2 carries head shots, knife kills, falls and deaths.
	/// </summary>
	public AudioSource AdditionalAS2;
	public AudioSource ZombieAS;
	
	public static PlayerAudio Instance { get; private set; }	
	private void Start()  
	{
		Instance = this;
		// GameInfo.Zombie is read only here; changing it later neither starts nor stops the groan
		// loop.
		if (GameInfo.Zombie)
			ZombieSound();
	}
	
	public void Fire()
	{
		// Weapon objects are tested in a fixed order and only the first active one plays, so if
		// two were active the earlier test wins; with none active nothing plays.
		if (PlayerAnimation.Instance.M14GO.activeSelf)
			PlayerAnimation.Instance.M14GO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.M14ModGO.activeSelf)
			PlayerAnimation.Instance.M14ModGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.PistolGO.activeSelf)
			PlayerAnimation.Instance.PistolGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.PistolGlokGO.activeSelf)
			PlayerAnimation.Instance.PistolGlokGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.PistolDEGO.activeSelf)
			PlayerAnimation.Instance.PistolDEGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.RifleGO.activeSelf)
			PlayerAnimation.Instance.RifleGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.RifleModGO.activeSelf)
			PlayerAnimation.Instance.RifleModGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.ShotgunGO.activeSelf)
			PlayerAnimation.Instance.ShotgunGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.ShotgunBlokyGO.activeSelf)
			PlayerAnimation.Instance.ShotgunBlokyGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.SniperGO.activeSelf)
			PlayerAnimation.Instance.SniperGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.UZIGO.activeSelf)
			PlayerAnimation.Instance.UZIGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.UZIModGO.activeSelf)
			PlayerAnimation.Instance.UZIModGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.MP5GO.activeSelf)
			PlayerAnimation.Instance.MP5GO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.MP5ModGO.activeSelf)
			PlayerAnimation.Instance.MP5ModGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.Bazooka.activeSelf)
			PlayerAnimation.Instance.Bazooka.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.HatchetGO.activeSelf)
			PlayerAnimation.Instance.HatchetGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.NewHatchetGO.activeSelf)
			PlayerAnimation.Instance.NewHatchetGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.GrenadeGO.activeSelf)
			PlayerAnimation.Instance.GrenadeGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.Katana.activeSelf)
			PlayerAnimation.Instance.Katana.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.KarambitGO.activeSelf)
			PlayerAnimation.Instance.KarambitGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.AKSUGO.activeSelf)
			PlayerAnimation.Instance.AKSUGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.SWDGO.activeSelf)
			PlayerAnimation.Instance.SWDGO.GetComponent<AudioSource>().Play();
		else if (PlayerAnimation.Instance.ZombieHandsGO.activeSelf) 
		{
			// Integer Random.Range excludes the upper bound, giving an index from 0 to Length-1;
			// the clip is swapped in before each Play.
			PlayerAnimation.Instance.ZombieHandsGO.GetComponent<AudioSource>().clip = ZombieHit[Random.Range(0, ZombieHit.Length)];
			PlayerAnimation.Instance.ZombieHandsGO.GetComponent<AudioSource>().Play();
		}
		else if (PlayerAnimation.Instance.ZombieGob.activeSelf)
			PlayerAnimation.Instance.ZombieGob.GetComponent<AudioSource>().Play();
	}
	
	public void Reload()
	{
		// Each test also needs the clip to be assigned, through Unity's Object-to-bool check; an
		// active weapon with no clip falls through to the remaining tests. Melee, grenade and
		// zombie weapons have no branch, so their reload is silent.
		if  (PlayerAnimation.Instance.M14GO.activeSelf && M4Reload)	
		{
		 	ReloadAS.clip = M4Reload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.M14ModGO.activeSelf && M4ModReload)	
		{
		 	ReloadAS.clip = M4ModReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.PistolGO.activeSelf && PistolReload)	
		{
			ReloadAS.clip = PistolReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.PistolGlokGO.activeSelf && PistolGlokReload)	
		{
			ReloadAS.clip = PistolGlokReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.PistolDEGO.activeSelf && PistolDEReload)	
		{
			ReloadAS.clip = PistolDEReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.RifleGO.activeSelf && RifleReload)	
		{
			ReloadAS.clip = RifleReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.AKSUGO.activeSelf && RifleReload)	
		{
			// AKSU and the modded rifle reuse RifleReload, just as the modded UZI and MP5 reuse
			// their base clips.
			ReloadAS.clip = RifleReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.RifleModGO.activeSelf && RifleReload)	
		{
			ReloadAS.clip = RifleReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.ShotgunGO.activeSelf && ShotgunReload)	
		{
			ReloadAS.clip = ShotgunReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.ShotgunBlokyGO.activeSelf && ShotgunBlokyReload)	
		{
			ReloadAS.clip = ShotgunBlokyReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.SniperGO.activeSelf && SniperReload)	
		{
			ReloadAS.clip = SniperReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.SWDGO.activeSelf && SWDReload)	
		{
			ReloadAS.clip = SWDReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.UZIGO.activeSelf && UZIReload)	
		{
			ReloadAS.clip = UZIReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.UZIModGO.activeSelf && UZIReload)	
		{
			ReloadAS.clip = UZIReload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.MP5GO.activeSelf && MP5Reload)	
		{
			ReloadAS.clip = MP5Reload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.MP5ModGO.activeSelf && MP5Reload)	
		{
			ReloadAS.clip = MP5Reload;ReloadAS.Play();
		}
		else if  (PlayerAnimation.Instance.Bazooka.activeSelf && BazookaReload)	
		{
			ReloadAS.clip = BazookaReload;ReloadAS.Play();
		}
	}
	
	public void NoAmmo()
	{						
		if(NoAmmoSND)	
		{
		 	// NoAmmo, GetKnife and HitBlockKnife share the AudioSource that RequireComponent
		 	// guarantees on this object.
		 	GetComponent<AudioSource>().clip = NoAmmoSND; GetComponent<AudioSource>().Play();
		}
	}
	
	
	public void BodyShoot()
	{					
		if(BodyShootSND)	
		{
			// Integer Random.Range(0, 2) returns 0 or 1, an even pick between the two body-hit
			// clips.
			if (Random.Range(0, 2) == 0)
			{
				AdditionalAS.clip = BodyShootSND;
				Debug.Log("BodyShoot");
			}
			else
				AdditionalAS.clip = BodyShoot2SND;
								
			AdditionalAS.Play();
		}
	}
		
	public void HeadShoot()
	{
		if(HeadShootSND)	
		{
			// Stops whatever AdditionalAS2 is playing, such as a fall or death sound, before the
			// head-shot clip starts.
			AdditionalAS2.Stop();
			AdditionalAS2.clip = HeadShootSND; 
			AdditionalAS2.Play();
		}
	}
		
	public void PlayerDamage()
	{
		if(PlayerGetDamageSND)	
		{
            AdditionalAS.clip = PlayerGetDamageSND; 
			AdditionalAS.Play();
		}
	}		
	public void GetKnife()
	{
		if(GetKnifeSND)	
		{
			GetComponent<AudioSource>().clip = GetKnifeSND; 
			GetComponent<AudioSource>().Play();
		}
	}
	public void KillKnife()
	{
		if(KillKnifeSND)	
		{
			AdditionalAS2.clip = KillKnifeSND; 
			AdditionalAS2.Play();
		}
	}
	
	public void HitPlayerKnife()
	{
		if(HitPlayerKnifeSND)	
		{
			AdditionalAS.clip = HitPlayerKnifeSND; 
			AdditionalAS.Play();
		}
	}
	public void ZombieSound()
	{
		// Rolls 0, 1 or 2 on every tick, even when nothing ends up playing.
		int ZRand = Random.Range(0, 3);
		if (ZombieSND[0])
		{
			// A groan that is still playing is never cut off; this tick is simply skipped.
			if (!ZombieAS.isPlaying)
			{
				ZombieAS.clip = ZombieSND[ZRand];
				ZombieAS.Play();
			}
		}
		// Reschedules itself on every call, even when ZombieSND[0] is unassigned, so once started
		// it keeps firing every 5 to 7 seconds.
		Invoke("ZombieSound", Random.Range(5.0f, 7.0f));
	}
	
	public void HitBlockKnife()
	{
		if(HitBlockKnifeSND)	
		{
			GetComponent<AudioSource>().clip = HitBlockKnifeSND; 
			GetComponent<AudioSource>().Play();
		}
	}
	public void FallDown()
	{
		if(FallDownSND)	
		{
			AdditionalAS2.clip = FallDownSND; 
			AdditionalAS2.Play();
		}
	}
	
	public void HitHead()
	{
		if(HitHeadSND)	
		{
			AdditionalAS.clip = HitHeadSND; 
			AdditionalAS.Play();
		}
	}

	public void DeathSimply()
	{
		// Integer roll of 0, 1 or 2 with equal chance; it picks the clip only outside zombie mode
		// and only when Death1SND is assigned.
		int DeathRoll = Random.Range(0,3);
		if (GameInfo.Zombie)
		{
			// Zombie mode always plays the single zombie death clip and ignores the roll.
			AdditionalAS2.clip = ZombieDeath; AdditionalAS2.Play();
		} 
		else if(Death1SND)	
		{
			if(DeathRoll == 0)
				AdditionalAS2.clip = Death1SND; 
			else if(DeathRoll == 1)
				AdditionalAS2.clip = Death2SND; 
			else
				AdditionalAS2.clip = Death3SND; 
			AdditionalAS2.Play();
		}
	}
}
