using UnityEngine;

/// <summary>
/// Marker of a successful sign-in in the earlier lobby. It outlives scene loads, so the lobby signs
/// in again with the same login after coming back from a match.
/// </summary>
public class AutorizationSucessObject : MonoBehaviour
{
	public static AutorizationSucessObject Instance { get; private set; }

	public string Login;
	public string Passw;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
