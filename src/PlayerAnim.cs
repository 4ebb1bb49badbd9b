using UnityEngine;

/// <summary>
/// The weapon view as the earlier block-event sender (CameraEventsSenderOld) uses it, on the
/// current one: the model in hand is PlayerAnimation's, the weapon's stats, clip and fire rate are
/// PlayerControl's, as FireButton uses them.
/// </summary>
public class PlayerAnim : MonoBehaviour
{
	public static PlayerAnim Instance { get; private set; }

	public AudioSource HeadShoot;

	private float TimeForShoot;

	void Awake()
	{
		Instance = this;
	}

	public GameObject EmptyHandGO
	{
		get { return PlayerAnimation.Instance.EmptyHandGO; }
	}

	public float NowRange
	{
		get { return PlayerControl.Instance.Range; }
	}

	/// <summary>
	/// Fires the weapon in hand if it is ready: returns the damage of the shot, with its ray and
	/// the weapon's name, or 0 when no shot was fired (fire rate, reload, empty clip).
	/// </summary>
	public float Fire(out Ray ray, out string weapon)
	{
		ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
		weapon = PlayerAnimation.Instance.Animation;
		PlayerControl player = PlayerControl.Instance;
		if (Time.time < TimeForShoot + player.FireRate || Time.time < player.ReloadTempTime + player.ReloadTime)
			return 0f;
		TimeForShoot = Time.time;
		if (player.Ammo <= 0)
		{
			PlayerAudio.Instance.NoAmmo();
			return 0f;
		}
		if (player.Ammo < 1000)
			player.Ammo--;
		ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward + Random.insideUnitSphere / player.Accuracy / 2f);
		PlayerAnimation.Instance.Fire(ray);
		PlayerAudio.Instance.Fire();
		ReloadButton.Instance.UpdateClip();
		PhotonServer.Instance.SendAnimationToAllEnemies("Fire");
		return player.Damage;
	}

	/// <summary>The empty hand's swing when a block is put down.</summary>
	public void BuildingAnim()
	{
		PlayerAnimation.Instance.StartFire();
		PlayerAnimation.Instance.Invoke("EndFire", 0.3f);
	}
}
