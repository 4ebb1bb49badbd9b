using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One recipe of the craft panel: it can be chosen while the survival inventory holds every
/// ingredient, and crafting swaps the ingredients for the result.
/// </summary>
public class CraftButton : MonoBehaviour
{
	public ushort CraftItem;
	public ushort CraftQuantity = 1;
	public ushort[] NeedItems = new ushort[0];
	public ushort[] NeedQuantities = new ushort[0];
	public Color SelectedColor = Color.yellow;

	public bool SelectedButton;

	bool CanCraft()
	{
		for (int i = 0; i < NeedItems.Length; i++)
		{
			if (Inventory.Instance.GetQantityItems(NeedItems[i]) < NeedQuantities[i])
				return false;
		}
		return true;
	}

	public void CheckQuantityAllItemsToCraft()
	{
		GetComponent<Button>().interactable = CanCraft();
	}

	/// <summary>The recipe's button: chosen, it can be crafted with the craft panel's use button.</summary>
	public void SelectItemFunction()
	{
		if (!CanCraft())
			return;
		SelectedButton = true;
		if (GetComponent<Image>())
			GetComponent<Image>().color = SelectedColor;
		FindObjectOfType<Craft>().UseInvItem.GetComponent<Button>().interactable = true;
	}

	public void UnSelectItemFunction()
	{
		if (GetComponent<Image>())
			GetComponent<Image>().color = Color.white;
	}

	public void CraftItemFunction()
	{
		if (!CanCraft())
			return;
		for (int i = 0; i < NeedItems.Length; i++)
			Inventory.Instance.ReduceInventoryItem(NeedItems[i], NeedQuantities[i]);
		Inventory.Instance.AddInventoryItem(CraftItem, CraftQuantity);
		FindObjectOfType<Craft>().CheckAllItemsToCraft();
	}
}
