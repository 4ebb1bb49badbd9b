using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Picking an item of the hotbar (tag "Items"): it is highlighted and taken in hand. In the match
/// a gun, melee weapon, explosive or block is shown through PlayerAnimation and NewInventory; the
/// survival inventory only remembers the chosen id.
/// </summary>
public class DragHandler : MonoBehaviour, IPointerDownHandler
{
	public Color SelectedColor = Color.yellow;

	public void OnPointerDown(PointerEventData eventData)
	{
		ClearAllSelectedColors();
		SelectThisItem();
	}

	public void ClearAllSelectedColors()
	{
		foreach (GameObject item in GameObject.FindGameObjectsWithTag("Items"))
		{
			if (item.GetComponent<Image>())
				item.GetComponent<Image>().color = Color.white;
		}
	}

	public void SelectThisItem()
	{
		if (GetComponent<Image>())
			GetComponent<Image>().color = SelectedColor;
		ushort item = GetComponent<Item>().NumberItem;
		if (Inventory.Instance)
			Inventory.Instance.SelectedItem = item;
		if (!NewInventory.Instance || !PlayerAnimation.Instance || !PlayerControl.Instance)
			return;

		if (item == 28 || item == 33)
		{
			NewInventory.Instance.ChangeItem(item == 33 ? "RedBriks" : "BlueBriks");
			return;
		}
		if (item < 113 || item > 140)
			return;

		PlayerAnimation p = PlayerAnimation.Instance;
		NewInventory.Instance.CancelInvoke("GetBlockInHand");
		p.HideSelectedWeapoons();
		p.DisableSelectedWeapoon();
		if (item == 119 || item == 121 || item == 115)
			p.ShowSecondaryWeapoon();
		else if (item == 125 || item == 116 || item == 113 || item == 140)
			p.ShowMeele();
		else if (item == 124 || item == 131)
			p.ShowExplosiv();
		else if (item == 137)
		{
			p.ZombieGob.SetActive(true);
			p.ApplyParametersForSelectedWeapoon();
			ReloadButton.Instance.ShowNeedAmmoInClip();
			ReloadButton.Instance.LoadAmmo();
			ReloadButton.Instance.UpdateClip();
		}
		else
			// Main guns (the one the loadout gave) and, for a zombie, item 136: the zombie hands.
			p.ShowPrimaryWeapoon();
	}
}
