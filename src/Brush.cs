using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Builder panel shown while a block is in hand. Its brushes can be used while the player has
/// blocks of the team's kind, and always in Builder mode, where building costs nothing.
/// </summary>
public class Brush : MonoBehaviour
{
	public static Brush Instance { get; private set; }

	public Button[] Brushes = new Button[0];

	void Awake()
	{
		Instance = this;
	}

	public void ShowBrushPanel(bool show)
	{
		if (show)
			CalculateAvalBrushes(true);
		else
			HideBrushPanel();
	}

	public void HideBrushPanel()
	{
		transform.localScale = Vector3.zero;
	}

	/// <summary>Brushes usable with the blocks left; show also brings the panel up.</summary>
	public void CalculateAvalBrushes(bool show)
	{
		if (show)
			transform.localScale = Vector3.one;
		bool aval = GameInfo.GameMode == "Builder" || NewInventory.Instance.GetQantityItems((ushort)(GameInfo.PlayerID == "Terror" ? 33 : 28)) > 0;
		foreach (Button brush in Brushes)
		{
			if (brush)
				brush.interactable = aval;
		}
	}
}
