using UnityEngine;

/// <summary>
/// The zoom button of scoped weapons. The sniper rifle and the SVD look through the sniper cross
/// with a narrow camera; the scoped rifles raise their sight. Looking is slower while zoomed.
/// </summary>
public class ZoomButton : MonoBehaviour
{
	public static ZoomButton Instance { get; private set; }

	public bool Zoomed;
	public float ZoomSensevityDivider = 4f;

	void Awake()
	{
		Instance = this;
	}

	public void ShowZoomButton()
	{
		transform.localScale = Vector3.one;
	}

	public void HideZoomButton()
	{
		transform.localScale = Vector3.zero;
	}

	/// <summary>The button: zooms in, or out again.</summary>
	public void Zoom()
	{
		PlayerAnimation p = PlayerAnimation.Instance;
		if (Zoomed)
		{
			ZoomOut();
			return;
		}
		if (!p)
			return;
		if (p.SniperGO.activeSelf || p.SWDGO.activeSelf)
		{
			GameUI.Instance.SniperCrossGO.SetActive(true);
			if (Camera.main && Camera.main.GetComponent<CameraBeauty>())
				Camera.main.GetComponent<CameraBeauty>().fovEffect = 3;
		}
		else
		{
			p.ZoomIn();
		}
		Zoomed = true;
		CheckSniperOrZoom();
	}

	public void ZoomOut()
	{
		if (PlayerAnimation.Instance)
			PlayerAnimation.Instance.ZoomOut();
		ClearSniperCross();
	}

	/// <summary>Leaves the scope view: the cross goes, the camera and the look speed are normal again.</summary>
	public void ClearSniperCross()
	{
		if (GameUI.Instance && GameUI.Instance.SniperCrossGO)
			GameUI.Instance.SniperCrossGO.SetActive(false);
		if (Camera.main && Camera.main.GetComponent<CameraBeauty>())
			Camera.main.GetComponent<CameraBeauty>().fovEffect = 0;
		Zoomed = false;
		CheckSniperOrZoom();
	}

	/// <summary>Look speed from the options, slower while zoomed.</summary>
	public void CheckSniperOrZoom()
	{
		if (!vp_FPInputMobile.Instance)
			return;
		float sensevity = Zoomed ? Options.MouseSensevity / ZoomSensevityDivider : Options.MouseSensevity;
		vp_FPInputMobile.Instance.MouseLookSensitivity.x = sensevity;
		vp_FPInputMobile.Instance.MouseLookSensitivity.y = sensevity;
	}
}
