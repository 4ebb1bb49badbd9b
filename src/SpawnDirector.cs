/*
 * Spawns and despawns both the local player and the avatars that stand for the other players, and
 * drives the local death screen. Spawn points are filtered by map and team before one is picked,
 * and the pick is also sent through PhotonServer. Remote avatars live in EnemyGO and are found by
 * GameObject name (the net id) for moves, turns, animations and damage, but by their name label
 * for kills. A local death swaps the player for a camera, fills the death panel from the Death
 * fields as they stand, and either waits for the round's end or counts down to a respawn.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Spawns the local player and the spectator camera, and keeps the avatars of the other players
/// (named after their Photon ID) as PhotonClient's messages say. The local player's death shows
/// the death panel and, where the mode allows it, respawns the player.
/// </summary>
public class SpawnDirector : MonoBehaviour
{
	public static SpawnDirector Instance { get; private set; }

	public GameObject PlayerPrefab;
	public GameObject RemotePlayerPrefab;
	public GameObject EmptyCameraPrefab;

	// Spawn points of every map, grouped under an object named after the map; a point named
	// "Terror" or "Contra" is for that team only.
	public Transform[] SpawnPoints = new Transform[0];
	public Transform[] CameraPoints = new Transform[0];
	/// <summary>
	/// Seconds on the death countdown. RespawnCountDown ticks once a second, so 5 shows "5...",
	/// then 4 down to 0, and the respawn happens about five seconds after death.
	/// </summary>
	public int RespawnDelay = 5;

	/// <summary>
	/// Avatars named by net id. Destroyed entries can linger, so every lookup skips them and
	/// DeleteRemotePlayerPrefab purges them.
	/// </summary>
	public List<GameObject> EnemyGO = new List<GameObject>();
	public GameObject EmptyCameraGO;

	/// <summary>
	/// Recomputed at every local death from the mode, the side and the Invasion respawn count.
	/// </summary>
	public bool DontRespawnPlayer;
	public bool KillerHeadshoot;
	public string DeathNameKiller = string.Empty;
	public int DeathDamageToPlayer;
	public string DeathType = string.Empty;
	public int DeathXPLevKiller;

	/// <summary>
	/// Filled once and reused while not empty, so after GameMap changes SelectOnlyNeedSpawns must
	/// be called again or the old map's points stay in use.
	/// </summary>
	private List<Transform> NeedSpawns = new List<Transform>();
	/// <summary>
	/// Null until the first spawn, so the first spawn never drops inventory items.
	/// </summary>
	private string SpawnedTeam;
	private bool SpawnedZombie;
	private int RespawnCount;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Keeps the points grouped under an object named after GameInfo.GameMap. If the map has no
	/// group, it falls back to every non-null point so the player still spawns somewhere.
	/// </summary>
	public void SelectOnlyNeedSpawns()
	{
		NeedSpawns.Clear();
		foreach (Transform point in SpawnPoints)
		{
			if (point && point.parent && point.parent.name == GameInfo.GameMap)
				NeedSpawns.Add(point);
		}
		if (NeedSpawns.Count == 0)
		{
			foreach (Transform point in SpawnPoints)
			{
				if (point)
					NeedSpawns.Add(point);
			}
		}
	}

	/// <summary>
	/// Outside DM only points named exactly like the team id count. With points "Terror", "Contra"
	/// and "Contra", a Contra player gets one of the two, a DM player any of the three. With no
	/// team points it uses all map points, and with none at all the director's own transform.
	/// </summary>
	Transform RandomSpawn()
	{
		if (NeedSpawns.Count == 0)
			SelectOnlyNeedSpawns();
		List<Transform> points = new List<Transform>();
		foreach (Transform point in NeedSpawns)
		{
			if (GameInfo.GameMode == "DM" || point.name == GameInfo.PlayerID)
				points.Add(point);
		}
		if (points.Count == 0)
			points = NeedSpawns;
		return points.Count > 0 ? points[Random.Range(0, points.Count)] : transform;
	}

	/// <summary>
	/// Puts the local player into the round with a fresh loadout and tells every other player.
	/// The team-choice screen goes, and the clock and team counters come up.
	/// </summary>
	public void SpawnPlayer()
	{
		// Cancels a running countdown so it cannot spawn the player a second time.
		ClearDeathCanvas();
		if (ChooseComand.Instance)
			ChooseComand.Instance.Hide();
		if (EmptyCameraGO)
			Destroy(EmptyCameraGO);
		EmptyCameraGO = null;
		if (PlayerControl.Instance)
			Destroy(PlayerControl.Instance.gameObject);

		// A player who changed side (autobalance, infected) drops the old side's blocks and guns.
		if (SpawnedTeam != null && (SpawnedTeam != GameInfo.PlayerID || SpawnedZombie != GameInfo.Zombie))
			NewInventory.Instance.RemoveNotNeedInvItems();
		SpawnedTeam = GameInfo.PlayerID;
		SpawnedZombie = GameInfo.Zombie;
		NewInventory.Instance.CheckAllInvItems();

		Transform point = RandomSpawn();
		// The same point goes to the local instance and to CreatePlayer, so everyone starts the
		// avatar where the player stands.
		Instantiate(PlayerPrefab, point.position, point.rotation);
		string anim = PlayerAnimation.Instance ? PlayerAnimation.Instance.Animation : "Idle";
		PhotonServer.Instance.CreatePlayer(GameInfo.PlayerName, GameInfo.PlayerID, anim, GameInfo.Experience, point.position, point.rotation, GameInfo.Zombie, PlayerControl.ZombiePapa(), (int)GameInfo.MySkin);
		PhotonClient.Instance.AddPlayerToLeedboard();

		// Builder has no clock, and DM has no teams, so neither panel is shown there.
		if (GameInfo.GameMode != "Builder")
		{
			GameUI.Instance.TimePanelGO.SetActive(true);
			if (GameInfo.GameMode != "DM")
				GameUI.Instance.TeamPanelGO.SetActive(true);
			// The clock and team counters start first, then the master's time is asked for.
			PhotonClient.Instance.Invoke("AskTime", 0.5f);
		}
	}

	/// <summary>The fly-by camera, moved to a random camera point.</summary>
	public void SelectAndRandomSpawnEmptyCamera()
	{
		// An existing camera is reused and only moved; a new one starts at the director's
		// transform when there are no camera points.
		if (!EmptyCameraGO)
			EmptyCameraGO = Instantiate(EmptyCameraPrefab, transform.position, transform.rotation);
		if (CameraPoints.Length > 0)
		{
			Transform point = CameraPoints[Random.Range(0, CameraPoints.Length)];
			if (point)
			{
				EmptyCameraGO.transform.position = point.position;
				EmptyCameraGO.transform.rotation = point.rotation;
			}
		}
		// With no target the camera flies free instead of following an avatar.
		if (EmptyCameraLook.Instance)
			EmptyCameraLook.Instance.player = null;
	}

	/// <summary>Takes the local player out of play and leaves a camera where it stood.</summary>
	public void InstantiateOnlyCameraDeleteReal()
	{
		ClearDeathCanvas();
		Vector3 position = transform.position;
		Quaternion rotation = transform.rotation;
		if (PlayerControl.Instance)
		{
			// The camera appears two units above the player and keeps its facing; an existing
			// camera is left where it is.
			position = PlayerControl.Instance.transform.position + Vector3.up * 2f;
			rotation = PlayerControl.Instance.transform.rotation;
			Destroy(PlayerControl.Instance.gameObject);
		}
		if (!EmptyCameraGO)
			EmptyCameraGO = Instantiate(EmptyCameraPrefab, position, rotation);
	}

	public void ClearDeathCanvas()
	{
		CancelInvoke("RespawnCountDown");
		if (GameUI.Instance && GameUI.Instance.DeathPanelGO)
			GameUI.Instance.DeathPanelGO.SetActive(false);
	}

	/// <summary>
	/// The camera follows the killer's avatar when one carries DeathNameKiller as its label. The
	/// killer window is hidden when that name is empty.
	/// </summary>
	void LocalPlayerDead()
	{
		InstantiateOnlyCameraDeleteReal();
		GameObject killer = FindAvatarByName(DeathNameKiller);
		if (killer && EmptyCameraLook.Instance)
			EmptyCameraLook.Instance.player = killer.transform;

		GameUI ui = GameUI.Instance;
		ui.DeathPanelGO.SetActive(true);
		ui.KillerWindow.transform.localScale = DeathNameKiller != string.Empty ? Vector3.one : Vector3.zero;
		string rank;
		Sprite rankSprite;
		int rankId, xpStage;
		GameInfo.Instance.GetRankAndGrade(DeathXPLevKiller, out rank, out rankSprite, out rankId, out xpStage);
		ui.KillerNameText.text = rank + " " + DeathNameKiller;
		bool ru = GameInfo.Lang == "RU", ua = GameInfo.Lang == "UA";
		if (KillerHeadshoot)
			ui.KilledGunText.text = ru ? MenuLang.HeadshotedGunRU + DeathType : ua ? MenuLang.HeadshotedGunUA + DeathType : DeathType + " (headshot)";
		else
			ui.KilledGunText.text = (ru ? MenuLang.KilledGunRU : ua ? MenuLang.KilledGunUA : string.Empty) + DeathType;
		ui.KilledDamageText.text = (ru ? MenuLang.DamageRu : ua ? MenuLang.DamageUA : string.Empty) + DeathDamageToPlayer;

		// Classic rounds are played to the last one standing; in Infection and Invasion only the
		// infected come back, in Invasion while their side has respawns left.
		DontRespawnPlayer = GameInfo.GameMode == "Classic"
			|| ((GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Invasion") && !GameInfo.Zombie)
			|| (GameInfo.GameMode == "Invasion" && TeamRespawn.Instance && TeamRespawn.Instance.RespawnTerror <= 0);
		RespawnCount = RespawnDelay;
		ui.DeadTimer.text = DontRespawnPlayer ? (ru ? MenuLang.WaitEndRoundRU : ua ? MenuLang.WaitEndRoundUA : string.Empty) : RespawnText();
		// The first tick comes one second after death, after the panel already shows the full
		// count.
		if (!DontRespawnPlayer)
			InvokeRepeating("RespawnCountDown", 1f, 1f);
	}

	/// <summary>The death screen's countdown, in the player's language.</summary>
	string RespawnText()
	{
		return (GameInfo.Lang == "RU" ? MenuLang.RespawnRU : GameInfo.Lang == "UA" ? MenuLang.RespawnUA : "RESPAWN IN ") + RespawnCount + "...";
	}

	void RespawnCountDown()
	{
		RespawnCount--;
		GameUI.Instance.DeadTimer.text = RespawnText();
		if (RespawnCount > 0)
			return;
		// Stops the repeating tick. The old avatar is removed everywhere before the new one is
		// made: the master spawns itself, other clients ask the master, giving their team id.
		ClearDeathCanvas();
		PhotonServer.Instance.DeletePlayerForRespawn();
		if (PhotonNetwork.isMasterClient)
			SpawnPlayer();
		else
			PhotonClient.Instance.AskRebornPlayer(GameInfo.PlayerID);
	}

	GameObject FindAvatar(string netId)
	{
		foreach (GameObject go in EnemyGO)
		{
			if (go && go.name == netId)
				return go;
		}
		return null;
	}

	GameObject FindAvatarByName(string playerName)
	{
		foreach (GameObject go in EnemyGO)
		{
			// The first avatar whose label matches wins, so two players with one name cannot be
			// told apart here.
			if (go && go.GetComponent<AvatarAnim>().NamePlayerText.text == playerName)
				return go;
		}
		return null;
	}

	public void InstantiateRemotePlayerPrefab(string netId, string playerName, string teamId, string anim, int level, Vector3 position, Quaternion rotation, bool zombie, bool zombiePapa, PlayerSkin skin)
	{
		// A repeated create for the same id replaces the avatar instead of adding a second one.
		DeleteRemotePlayerPrefab(netId);
		GameObject go = Instantiate(RemotePlayerPrefab, position, rotation);
		go.name = netId;
		go.tag = "Enemy";
		EnemyGO.Add(go);

		AvatarAnim avatar = go.GetComponent<AvatarAnim>();
		avatar.ID = teamId;
		avatar.NamePlayerText.text = playerName;
		avatar.XP = level;
		avatar.Zombie = zombie;
		avatar.ZombiePapa = zombiePapa;
		avatar.AvatarSkin = skin;
		avatar.PositionPlayer = position;
		avatar.RotationPlayer = rotation;
		Material skinMaterial = GameInfo.Instance.GetPlayerSkinMaterial(teamId, skin, zombie, zombiePapa);
		if (skinMaterial && avatar.PlayerMesh)
			avatar.PlayerMesh.material = skinMaterial;

		Unit unit = go.GetComponent<Unit>();
		unit.type = Unit.UnitType.Player;
		// Life starts at 100; CheckZombie is called only after the zombie flags and the skin are
		// set on the avatar.
		unit.Life = 100;
		avatar.CheckZombie();
		avatar.PlayAnim(anim);
	}

	/// <summary>
	/// A move for an unknown id creates the avatar with identity rotation, so a player whose
	/// creation was missed still appears; later turn messages set its facing.
	/// </summary>
	public void MoveRemotePlayerPrefab(string netId, string playerName, string teamId, string anim, int level, Vector3 position, bool zombie, bool zombiePapa, PlayerSkin skin)
	{
		GameObject go = FindAvatar(netId);
		if (go)
			go.GetComponent<AvatarAnim>().PositionPlayer = position;
		else
			InstantiateRemotePlayerPrefab(netId, playerName, teamId, anim, level, position, Quaternion.identity, zombie, zombiePapa, skin);
	}

	/// <summary>
	/// A turn for an unknown id is dropped; only moves carry enough data to create an avatar.
	/// </summary>
	public void RotateRemotePlayerPrefab(string netId, string playerName, string teamId, string anim, Quaternion rotation)
	{
		GameObject go = FindAvatar(netId);
		if (go)
		{
			go.GetComponent<AvatarAnim>().RotationPlayer = rotation;
			go.transform.rotation = rotation;
		}
	}

	public void RotateCameraPlayer(string netId, string playerName, string teamId, string anim, float rotationAngle)
	{
		GameObject go = FindAvatar(netId);
		if (go)
			go.GetComponent<AvatarAnim>().RotationChest = rotationAngle;
	}

	public void DeleteRemotePlayerPrefab(string netId)
	{
		GameObject go = FindAvatar(netId);
		// Also purges destroyed avatars from the list.
		EnemyGO.RemoveAll(e => !e || e.name == netId);
		if (go)
			Destroy(go);
	}

	public void AnimateRemotePlayerPrefab(string netId, string animation)
	{
		GameObject go = FindAvatar(netId);
		if (!go)
			return;
		// A shot is played by the avatar's own Update, and only while it is alive.
		if (animation == "Fire")
			go.GetComponent<AvatarAnim>().Fire = true;
		else
			go.GetComponent<AvatarAnim>().PlayAnim(animation);
	}

	/// <summary>
	/// Hidden avatars stay in EnemyGO, so they are still found for showing, moving and deleting.
	/// </summary>
	public void HideRemotePlayer(string netId)
	{
		GameObject go = FindAvatar(netId);
		if (go)
			go.SetActive(false);
	}

	public void ShowRemotePlayer(string netId)
	{
		GameObject go = FindAvatar(netId);
		if (go)
			go.SetActive(true);
	}

	public void ThrowGrenade(string netId, Vector3 position, Quaternion rotation, Vector3 impulse)
	{
		GameObject go = FindAvatar(netId);
		if (go)
			go.GetComponent<AvatarAnim>().ThrowGrenade(position, rotation, impulse);
	}

	public void Gob(string netId, Vector3 position, Quaternion rotation, Vector3 impulse)
	{
		GameObject go = FindAvatar(netId);
		if (go)
			go.GetComponent<AvatarAnim>().Gob(position, rotation, impulse);
	}

	public void LaunchRocket(string netId, Vector3 position, Quaternion rotation, Vector3 impulse)
	{
		GameObject go = FindAvatar(netId);
		if (go)
			go.GetComponent<AvatarAnim>().LaunchRocket(position, rotation, impulse);
	}

	public void GetDamageAvatar(string netId, float damage, string weapon)
	{
		GameObject go = FindAvatar(netId);
		if (!go)
			return;
		// Life may go below zero here; the avatar only dies when GoDeadPlayerPrefab names it.
		go.GetComponent<Unit>().Life -= damage;
		go.GetComponent<AvatarAnim>().GetDamage(weapon);
	}

	/// <summary>The killed player is named by its player name, as SendKill gives it.</summary>
	public void GoDeadPlayerPrefab(string killedPlayer, float damage)
	{
		// A kill naming the local player counts as its death only once its own life is at or below
		// zero; otherwise the name is looked up among the avatars.
		if (killedPlayer == GameInfo.PlayerName && PlayerControl.Instance && PlayerControl.Instance.Life <= 0)
		{
			LocalPlayerDead();
			return;
		}
		GameObject go = FindAvatarByName(killedPlayer);
		if (!go)
			return;
		go.GetComponent<Unit>().Life = 0;
		go.GetComponent<AvatarAnim>().Death();
		go.GetComponent<AvatarAnim>().ActivateRagdoll();
	}
}
