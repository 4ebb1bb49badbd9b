using UnityEngine;

/// <summary>
/// The earlier lobby's link to its cloud server; the names of the maps come from the title data.
/// </summary>
public class CloudClient : MonoBehaviour
{
	public static CloudClient Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void GetNameAllMaps()
	{
		if (LogIn.Instance)
			LogIn.Instance.StartCoroutine(LogIn.Instance.GetNamesAndLoadAllMaps());
	}
}
