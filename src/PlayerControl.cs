using UnityEngine;

/// <summary>
/// The local player: life and the stats of the weapon in hand (PlayerAnimation copies them in,
/// FireButton and ReloadButton read them). It also tells the other players where this player is
/// and how it turns, and hides it from them while the options window is open, through PhotonServer.
/// </summary>
public class PlayerControl : MonoBehaviour
{
	public static PlayerControl Instance { get; private set; }

	public float Life = 100;
	public float Damage;
	public float FireRate;
	public float Range;
	public float Accuracy;
	public float MinAccuracy;
	public float MaxAccuracy;
	public int Ammo;
	public float ReloadTime;
	public float ReloadTempTime;
	public bool isInSmallPlace;

	// Position and turns are sent at most this often, and only when they changed.
	public float SendInterval = 0.1f;

	private float NextSend;
	private Vector3 SentPosition;
	private float SentYaw;
	private float SentPitch;
	private int ShownLife = -1;
	private bool InOptions;
	private Vector3 LastPosition;

	void Awake()
	{
		Instance = this;
		// The same life the other players give this avatar (AvatarAnim.CheckZombie).
		if (GameInfo.Zombie)
		{
			if (GameInfo.GameMode == "Infection")
				Life = ZombiePapa () ? 800 : 400;
			else if (GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
				Life = 200;
		}
	}

	void Start()
	{
		// PlayerAnimation has put the weapon's accuracy in by now; the spread starts from it.
		Accuracy = MaxAccuracy;
		LastPosition = transform.position;
	}

	/// <summary>The first zombie of a round (who chose the infected side) is the stronger one.</summary>
	public static bool ZombiePapa()
	{
		return GameInfo.Zombie && GameInfo.WasZombie;
	}

	void Update()
	{
		if (GameUI.Instance && GameUI.Instance.HealthText && ShownLife != (int)Mathf.Max(Life, 0))
		{
			ShownLife = (int)Mathf.Max(Life, 0);
			GameUI.Instance.HealthText.text = ShownLife.ToString("000");
		}

		// While the options window is open the player is away: the others do not see it.
		bool inOptions = OptionsGame.Instance && OptionsGame.Instance.transform.localScale.x > 0;
		if (inOptions != InOptions && PhotonServer.Instance)
		{
			InOptions = inOptions;
			if (inOptions)
				PhotonServer.Instance.HidePlayer();
			else
				PhotonServer.Instance.ShowPlayer();
		}

		// The weapon in hand is animated at the player's speed.
		if (PlayerAnimation.Instance && Time.deltaTime > 0)
			PlayerAnimation.Instance.Walk((transform.position - LastPosition).magnitude / Time.deltaTime);
		LastPosition = transform.position;

		if (Time.time >= NextSend)
		{
			NextSend = Time.time + SendInterval;
			SendState(false);
		}
	}

	/// <summary>A player who joins learns where everybody stands, even those standing still.</summary>
	void OnPhotonPlayerConnected(PhotonPlayer player)
	{
		SendState(true);
	}

	void SendState(bool force)
	{
		if (!PhotonServer.Instance || Life <= 0)
			return;
		string anim = PlayerAnimation.Instance ? PlayerAnimation.Instance.Animation : "Idle";

		if (force || (transform.position - SentPosition).sqrMagnitude > 0.0001f)
		{
			SentPosition = transform.position;
			PhotonServer.Instance.SendCoordinatesToAllEnemies(SentPosition, GameInfo.PlayerName, GameInfo.PlayerID, anim, GameInfo.Experience, GameInfo.Zombie, ZombiePapa(), (int)GameInfo.MySkin);
		}
		if (force || Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, SentYaw)) > 0.5f)
		{
			SentYaw = transform.eulerAngles.y;
			PhotonServer.Instance.SendRotationToAllEnemies(transform.rotation, GameInfo.PlayerName, GameInfo.PlayerID, anim);
		}
		float pitch = Camera.main ? Mathf.DeltaAngle(0, Camera.main.transform.localEulerAngles.x) : 0;
		if (force || Mathf.Abs(pitch - SentPitch) > 0.5f)
		{
			SentPitch = pitch;
			PhotonServer.Instance.SendRotationCameraToAllEnemies(pitch, GameInfo.PlayerName, GameInfo.PlayerID, anim);
		}
	}
}
