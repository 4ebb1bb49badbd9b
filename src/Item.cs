using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item in an inventory slot: its id and how many are held. A new item counts one; the
/// inventory adds the rest.
/// </summary>
public class Item : MonoBehaviour
{
	public ushort NumberItem;
	public ushort QuantityOfItem = 1;

	public void UpdateQuantityOfItem()
	{
		Text label = GetComponentInChildren<Text>();
		if (label)
			label.text = QuantityOfItem.ToString();
	}
}
