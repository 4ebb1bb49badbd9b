/*
 * Connects the scene's UseInvItem button and CraftPanel to every CraftButton under the panel.
 * Start finds both objects by name, refreshes each button's quantities, then clears all
 * selections. Crafting runs every selected button, clears the selection again and saves the
 * inventory to the server.
 */
using UnityEngine;
using UnityEngine.UI;

public class Craft : MonoBehaviour {
	public GameObject UseInvItem;
 	public GameObject CraftPannel;
	
	// Use this for initialization
	void Start () {
		// GameObject.Find matches only active objects, so both objects must be active when Start
		// runs.
		UseInvItem = GameObject.Find ("UseInvItem");
		CraftPannel = GameObject.Find ("CraftPanel");
		CheckAllItemsToCraft ();
		UnselectAllItems ();
				
	}
	
	public void CheckAllItemsToCraft()
	{
		CraftButton[] CraftButtons = CraftPannel.GetComponentsInChildren<CraftButton> ();
		
		foreach (CraftButton BTN in CraftButtons) 
		{
			BTN.CheckQuantityAllItemsToCraft();
		}
	}

	
	public void UnselectAllItems()
	{
		UseInvItem.GetComponent <Button> ().interactable = false; //use item button
		
		CraftButton[] CraftButtons = CraftPannel.GetComponentsInChildren<CraftButton> ();
		
		foreach (CraftButton BTN in CraftButtons) 
		{
			BTN.UnSelectItemFunction();
			BTN.SelectedButton = false;
		}
	}
	
	public void CraftSelectedItem()
	{
		// Several buttons may be selected at once, and each one crafts before the selection is
		// cleared.
		CraftButton[] CraftButtons = CraftPannel.GetComponentsInChildren<CraftButton> ();
		foreach (CraftButton BTN in CraftButtons) 
		{
			if ( BTN.SelectedButton)
			{
				BTN.CraftItemFunction();
			}
		}
		
		UnselectAllItems ();
		UseInvItem.GetComponent <Button> ().interactable = false;
		GetComponent<Inventory>().SaveGameToServer();
	}		
}
