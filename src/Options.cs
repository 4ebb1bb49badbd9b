using UnityEngine;

/// <summary>
/// The lobby's options window and the player's settings (static; loaded with the profile). The
/// window is shown and hidden by its scale, so the lobby can tell whether it is open.
/// </summary>
public class Options : MonoBehaviour
{
	public static Options Instance { get; private set; }

	public static bool SoundOn = true;
	public static bool ShadowsOn;
	public static bool CloudsOn;
	public static float MouseSensevity = 15f;
	public static int SelectedTexture;

	public GameObject OptionsButton;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		transform.localScale = new Vector3(0, 0, 0);
	}

	/// <summary>The options button.</summary>
	public void ShowOptionsWindow()
	{
		transform.localScale = new Vector3(1, 1, 1);
	}

	/// <summary>Closing saves the settings to the profile and the language with the credentials.</summary>
	public void HideOptionsWindow()
	{
		transform.localScale = new Vector3(0, 0, 0);
		StartCoroutine(LogIn.Instance.SetOptionsData());
		LogIn.Instance.SaveToDisk();
	}

	/// <summary>Applies the settings loaded with the profile.</summary>
	public void InitOptions()
	{
		AudioListener.volume = SoundOn ? 1f : 0f;
	}
}
