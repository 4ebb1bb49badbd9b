/*
 * Tracks the player's item counts in two parallel lists and mirrors them onto item objects placed
 * under the slots of the "ItemPanel" UI. Adding raises an existing count on the lists and on every
 * matching slot object. For a new id, it instead instantiates the prefab from the loaded "Items"
 * resources into the first empty slot before the lists are appended; reducing a count to zero
 * drops the list entries and destroys the slot objects. CheckAllInvItems builds the starting kit
 * from GameInfo and the LobbyInventory shop flags, while the Delete methods strip weapon groups.
 * ChangeItem maps a block name to its id, swaps the held weapon for the team's block after a
 * delay, and textures that block from the Engine atlas. Start must run first, since it sets the
 * shared Instance, the static slots and AllItems.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class NewInventory : MonoBehaviour
{
	/// <summary>
	/// Indexed directly by item id in AddGOToInventory, so the prefab for id n must sit at position
	/// n of the array that Resources.LoadAll returns for the "Items" folder.
	/// </summary>
	public Object[] AllItems;

	/// <summary>
	/// Hidden in Start and shown or hidden again through OpenSelectBuildItemPanel and
	/// CloseSelectBuildItemPanel.
	/// </summary>
	public GameObject SelectBuildItemPanel;
	public GameObject SelectBuildItemButton;

	/// <summary>
	/// Its active state decides whether UpdateGoldSilverCoins writes the gold text at all.
	/// </summary>
	public GameObject GoldCoinsPanel;

	/// <summary>
	/// Parent whose children are the inventory slots; every loop over it calls
	/// GetComponent&lt;Slot&gt;() and reads .item with no check on the component, so each child
	/// needs a Slot.
	/// </summary>
	[SerializeField]
	public static Transform slots;   

	/// <summary>
	/// Block id chosen by ChangeItem and used there to index Engine.Instance.lBlocks;
	/// ReduceInventoryItem resets it to 0 whenever any item's count is emptied.
	/// </summary>
	public ushort SelectedItem;

	/// <summary>
	/// NumItem and QuantityOfItems are parallel: entry i of one is the count for entry i of the
	/// other, so every add or removal must touch both at the same index. Each id appears at most
	/// once, because AddInventoryItem only appends when the id is absent.
	/// </summary>
	public List<ushort> NumItem = new List<ushort>();
	public List<ushort> QuantityOfItems = new List<ushort>();

    /// <summary>
    /// Assigned in Start; ChangeItem and outside callers go through it, so it stays null until this
    /// component's Start has run.
    /// </summary>
    public static NewInventory Instance { get; private set; }

    public Text SilverCoinsText;
    public Text GoldCoinsText;

    private float XOffset = 1;

    /// <summary>
    /// Order matters: slots and AllItems must be filled before any add, because AddGOToInventory
    /// reads both. GameObject.Find only returns an active object, so "ItemPanel" must be active
    /// when this runs.
    /// </summary>
    void Start()
    {
        Instance = this;
        slots = GameObject.Find("ItemPanel").GetComponent<Transform>();

        AllItems = Resources.LoadAll("Items");
        CloseSelectBuildItemPanel();

        // The button that opens the build-item panel stays visible only in "Builder" games; the
        // panel itself starts closed in every mode.
        if (GameInfo.GameMode != "Builder")
        {
            SelectBuildItemButton.SetActive(false);
        }
    }

    /// <summary>
    /// Linear lookup that returns the count stored beside the first matching id, or 0 when the id
    /// is not in NumItem. Contains makes a first pass, so a lookup can walk the list twice.
    /// </summary>
    public ushort GetQantityItems(ushort item)
    {
        if (NumItem.Contains(item))
        {
            for (ushort i = 0; i <= NumItem.Count - 1; i++)
            {
                if (NumItem[i] == item)
                {
                    return QuantityOfItems[i];
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns true when an existing count was raised or a new slot object was made; false only
    /// when a new id could not be placed (no empty slot, or an id with no prefab branch in
    /// AddGOToInventory), and then both lists stay unchanged.
    /// </summary>
    public bool AddInventoryItem(ushort item, ushort Quantity)
    {
        if (NumItem.Contains(item))
        {
            for (ushort i = 0; i <= NumItem.Count - 1; i++)
            {
                if (NumItem[i] == item)
                {
                    QuantityOfItems[i] += Quantity;
                    // Every slot object whose Item.NumberItem matches gets the same increase,
                    // followed by a call to its UpdateQuantityOfItem, so the object counts move
                    // together with the list entry.
                    foreach (Transform slot in slots)
                    {
                        GameObject item_ = slot.GetComponent<Slot>().item;

                        if (item_ != null)
                        {
                            if (item_.GetComponent<Item>().NumberItem == item)
                            {
                                slot.GetComponent<Slot>().item.gameObject.GetComponent<Item>().QuantityOfItem += Quantity;
                                slot.GetComponent<Slot>().item.gameObject.GetComponent<Item>().UpdateQuantityOfItem();
                            }
                        }
                    }
                }
            }

            return true;
        }
        else
        {
            // Quantity - 1 is passed because AddGOToInventory adds its argument to the new
            // object's own QuantityOfItem instead of setting it; with Quantity 5 the object gets 4
            // added to the prefab's starting value, while the lists record the full 5.
            if (AddGOToInventory(item, (ushort)(Quantity - 1)))
            {
                // Appended only after the object exists, so a failed placement leaves no list
                // entry without a slot object.
                NumItem.Add(item);
                QuantityOfItems.Add(Quantity);

                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Places a new object for the id into the first slot whose Slot.item is null. Both branches
    /// inside return, so the decision is made at that first empty slot and later empty slots are
    /// never tried. Returns false when no slot is empty.
    /// </summary>
    public bool AddGOToInventory(ushort item, ushort Quantity)
    {
        foreach (Transform slot in slots)
        {
            GameObject Go = slot.GetComponent<Slot>().item;
            if (Go == null)
            {
                GameObject itemPickedUp = null;

                // Each listed id (1, 6, 11, 16, 21, 23, 28, 33, 38, 39, and 113 through 140)
                // instantiates the AllItems entry at the same index; any other id leaves
                // itemPickedUp null and the method returns false.
                if (item == 1)
                {
                   itemPickedUp = (GameObject)Instantiate(AllItems[1]);
                }

                if (item == 6)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[6]);
                }

                if (item == 11)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[11]);
                }

                if (item == 16)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[16]);
                }

                if (item == 21)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[21]);
                }

                if (item == 23)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[23]);
                }

                if (item == 28)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[28]);
                }

                if (item == 33)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[33]);
                }

                if (item == 38)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[38]);
                }

                if (item == 39)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[39]);
                }

                //new Items

                if (item == 113)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[113]);
                }

                if (item == 114)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[114]);
                }

                if (item == 115)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[115]);
                }

                if (item == 116)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[116]);
                }

                if (item == 117)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[117]);
                }

                if (item == 118)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[118]);
                }

                if (item == 119)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[119]);
                }

                if (item == 120)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[120]);
                }

                if (item == 121)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[121]);
                }

                if (item == 122)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[122]);
                }

                if (item == 123)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[123]);
                }

                if (item == 124)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[124]);
                }

                if (item == 125)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[125]);
                }

                if (item == 126)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[126]);
                }

                if (item == 127)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[127]);
                }

                if (item == 128)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[128]);
                }

                if (item == 129)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[129]);
                }

                if (item == 130)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[130]);
                }

                if (item == 131)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[131]);
                }

                if (item == 132)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[132]);
                }

                if (item == 133)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[133]);
                }

                if (item == 134)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[134]);
                }

                if (item == 135)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[135]);
                }

                if (item == 136)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[136]);
                }

                if (item == 137)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[137]);
                }

                if (item == 138)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[138]);
                }

                if (item == 139)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[139]);
                }

                if (item == 140)
                {
                    itemPickedUp = (GameObject)Instantiate(AllItems[140]);
                }

                if (itemPickedUp != null)
                {
                    // After parenting, localScale is reset to 1 so the object takes the slot's own
                    // scale instead of the size kept from world space.
                    itemPickedUp.transform.SetParent(slot.gameObject.transform);
                    itemPickedUp.transform.localScale = new Vector3(1, 1, 1);
                    // The count is added through Slot.item rather than through itemPickedUp, so
                    // this needs Slot.item to yield the object just parented here.
                    slot.GetComponent<Slot>().item.gameObject.GetComponent<Item>().QuantityOfItem += Quantity;
                    slot.GetComponent<Slot>().item.gameObject.GetComponent<Item>().UpdateQuantityOfItem();

                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false and changes nothing when the id is absent or its count is below Quantity;
    /// holding 3 and asking for 5 fails. Otherwise it subtracts from the list entry and from each
    /// matching slot object, then returns true.
    /// </summary>
    public bool ReduceInventoryItem(ushort item, ushort Quantity)
    {
        if (NumItem.Contains(item))
        {
            for (ushort i = 0; i <= NumItem.Count - 1; i++)
            {
                if (NumItem[i] == item)
                {
                    if (QuantityOfItems[i] >= Quantity)
                    {
                        QuantityOfItems[i] -= Quantity;

                        // The slot objects get the subtraction before the zero check below, so
                        // objects about to be destroyed are still updated first.
                        foreach (Transform slot in slots)
                        {
                            GameObject item_ = slot.GetComponent<Slot>().item;

                            if (item_ != null)
                            {
                                if (item_.GetComponent<Item>().NumberItem == item)
                                {
                                    slot.GetComponent<Slot>().item.gameObject.GetComponent<Item>().QuantityOfItem -= Quantity;
                                    slot.GetComponent<Slot>().item.gameObject.GetComponent<Item>().UpdateQuantityOfItem();
                                }
                            }
                        }

                        // Counts are ushort, so this only holds at exactly 0. Emptying an id
                        // removes both parallel entries at the same index, clears SelectedItem
                        // whatever it held, and destroys every slot object of that id, so a later
                        // AddInventoryItem treats the id as new. The method returns right after,
                        // so the shifted indices are never read.
                        if (QuantityOfItems[i] <= 0)
                        {
                            QuantityOfItems.RemoveAt(i);
                            NumItem.RemoveAt(i);
                            SelectedItem = 0;

                            foreach (Transform slot in slots)
                            {
                                GameObject item_ = slot.GetComponent<Slot>().item;

                                if (item_ != null)
                                {
                                    if (item_.GetComponent<Item>().NumberItem == item)
                                    {
                                        GameObject.Destroy(slot.GetComponent<Slot>().item.gameObject);
                                    }
                                }
                            }
                        }

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        else
        {
            return false;
        }
        return false;
    }

    /// <summary>
    /// Searches the active objects tagged "Items" (FindGameObjectsWithTag skips inactive ones) for
    /// the first whose NumberItem matches; selection colours are cleared before SelectThisItem runs
    /// on it. Returns false when nothing matches.
    /// </summary>
    public bool SwitchInventoryItem(ushort ItemNumber)
    {
        GameObject[] HotbarItems = GameObject.FindGameObjectsWithTag("Items");
        foreach (GameObject item in HotbarItems)
        {
            if (item.GetComponent<Item>().NumberItem == ItemNumber)
            {
                item.GetComponent<DragHandler>().ClearAllSelectedColors();
                item.GetComponent<DragHandler>().SelectThisItem();

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Each reduction asks for the full current count, so it always reaches ReduceInventoryItem's
    /// zero path and destroys the slot objects. The &gt; 0 guards skip ids not held.
    /// </summary>
    public void RemoveNotNeedInvItems()
    {
        // Ids 28 and 33 are the block ids that CheckAllInvItems hands out per side; ChangeItem
        // calls them "BlueBriks" and "RedBriks".
        if (GetQantityItems(28) > 0)
        {
            ReduceInventoryItem(28, GetQantityItems(28));
        }

        if (GetQantityItems(33) > 0)
        {
            ReduceInventoryItem(33, GetQantityItems(33));
        }

        DeleteMainGunsFromInventory();
        DeleteSecondaryGunsFromInventory();
        DeleteMeeleFromInventory();
        DeleteExplosFromInventory();
    }

    /// <summary>
    /// Builds the starting kit from GameInfo.Zombie, GameInfo.GameMode, GameInfo.PlayerID and the
    /// LobbyInventory shop flags. Blocks go to id 28 for PlayerID "Contra" and to 33 for any other
    /// id; weapons are added only outside zombie games.
    /// </summary>
    public void CheckAllInvItems()
    {
        // Outside zombie games the block amount is added on top of blocks already held, because
        // AddInventoryItem sums into an existing entry.
        if (!GameInfo.Zombie) //NOT Zombie, normal mod
        {
            // Contra gets 100 blocks, or only 10 in "Infection"; the other side gets 100 in every
            // mode.
            if (GameInfo.PlayerID == "Contra")
            {
                if (GameInfo.GameMode != "Infection")
                {
                    AddInventoryItem(28, 100);
                }
                else
                {
                    AddInventoryItem(28, 10);
                }
            }
            else
            {
                AddInventoryItem(33, 100);
            }
        }
        else //Zombie Mode
        {
            //Invasion
            
            if (GameInfo.GameMode == "Invasion")
            {
                if (GameInfo.PlayerID == "Contra")
                {
                    // Zombie games top up instead of adding: with 4 blocks held in "Invasion", 15
                    // - 4 = 11 is added, bringing the count to 15.
                    int CountBlocks = GetQantityItems(28);
                    ushort NumInvBlocks = (ushort)(15 - CountBlocks);
                    AddInventoryItem(28, NumInvBlocks);
                }
                else
                {
                    int CountBlocks = GetQantityItems(33);
                    ushort NumInvBlocks = (ushort)(45 - CountBlocks);
                    AddInventoryItem(33, NumInvBlocks);

                    // The non-Contra side in zombie games also gets one 136 and three 137, each
                    // only when none is held, so repeated calls do not stack them.
                    if (GetQantityItems(136) <= 0)
                    {
                        AddInventoryItem(136, 1);
                    }

                    if (GetQantityItems(137) <= 0)
                    {
                        AddInventoryItem(137, 3);
                    }
                }
            }
            else
            {
                // Zombie modes other than "Invasion" use the lower targets 10 and 30 with the same
                // top-up arithmetic.
                if (GameInfo.PlayerID == "Contra")
                {
                    int CountBlocks = GetQantityItems(28);
                    ushort NumInvBlocks = (ushort)(10 - CountBlocks);
                    AddInventoryItem(28, NumInvBlocks);
                }
                else
                {
                    int CountBlocks = GetQantityItems(33);
                    ushort NumInvBlocks = (ushort)(30 - CountBlocks);
                    AddInventoryItem(33, NumInvBlocks);

                    if (GetQantityItems(136) <= 0)
                    {
                        AddInventoryItem(136, 1);
                    }

                    if (GetQantityItems(137) <= 0)
                    {
                        AddInventoryItem(137, 3);
                    }
                }
            }
        }

        // Each loadout slot is an else-if chain: a branch fires only when its shop flag is set and
        // the item is not yet held, so a selected item already owned falls through to later checks
        // and, at the end, to the default. Defaults are 125 for melee, 124 for explosives, 119 for
        // secondary and 126 for primary.
        if (GameInfo.GameMode != "Builder" && !GameInfo.Zombie)
        {
            if (LobbyInventory.HatchetShop.Selected == true && GetQantityItems(116) <= 0)
            {
                AddInventoryItem(116, 1);
            }
            else
                if (LobbyInventory.KatanaShop.Selected == true && GetQantityItems(113) <= 0)
                {
                    AddInventoryItem(113, 1);
                }
                else
                    if (LobbyInventory.KarambitShop.Selected == true && GetQantityItems(140) <= 0)
                    {
                        AddInventoryItem(140, 1);
                    }
                    else
                    {
                        if (GetQantityItems(125) <= 0)
                        {
                            AddInventoryItem(125, 1);
                        }
                    }

            // Explosive slot: 131 when its shop flag is set and it is missing, otherwise 124
            // unless already held.
            if (LobbyInventory.BazookaShop.Selected == true && GetQantityItems(131) <= 0)
            {
                AddInventoryItem(131, 1);
                LobbyInventory.BazookaShop.Selected = true;
            }
            else
            {
                if (GetQantityItems(124) <= 0)
                {
                    AddInventoryItem(124, 1);
                }
            }

            // Secondary slot: 121, then 115, in that order of priority, otherwise the default 119.
            if (LobbyInventory.BerettaShop.Selected == true && GetQantityItems(121) <= 0)
            {
                AddInventoryItem(121, 1);
            }
            else
                if (LobbyInventory.DesertEagleShop.Selected == true && GetQantityItems(115) <= 0)
                {
                    AddInventoryItem(115, 1);
                }
                else
                {
                    if (GetQantityItems(119) <= 0)
                    {
                        AddInventoryItem(119, 1);
                    }
                }

            // Primary slot: the first selected and missing id among 120, 132, 138, 139, 123, 122,
            // 126, 134, 114, 135, 118, 133 and 117 is added; if none qualifies, 126 is added
            // unless held.
            if (LobbyInventory.AK47Shop.Selected == true && GetQantityItems(120) <= 0)
            {
                AddInventoryItem(120, 1);
            }
            else
                if (LobbyInventory.AK47ModShop.Selected == true && GetQantityItems(132) <= 0)
                {
                    AddInventoryItem(132, 1);
                }
                else
                    if (LobbyInventory.AKSUShop.Selected == true && GetQantityItems(138) <= 0)
                    {
                        AddInventoryItem(138, 1);
                    }
                    else
                        if (LobbyInventory.SWDShop.Selected == true && GetQantityItems(139) <= 0)
                        {
                            AddInventoryItem(139, 1);
                        }
                        else
                            if (LobbyInventory.SniperShop.Selected == true && GetQantityItems(123) <= 0)
                            {
                                AddInventoryItem(123, 1);
                            }
                            else
                                if (LobbyInventory.ShotgunShop.Selected == true && GetQantityItems(122) <= 0)
                                {
                                    AddInventoryItem(122, 1);
                                }
                                else
                                    if (LobbyInventory.MP5Shop.Selected == true && GetQantityItems(126) <= 0)
                                    {
                                        AddInventoryItem(126, 1);
                                    }
                                    else
                                        if (LobbyInventory.MP5ModShop.Selected == true && GetQantityItems(134) <= 0)
                                        {
                                            AddInventoryItem(134, 1);
                                        }
                                        else
                                            if (LobbyInventory.UZIShop.Selected == true && GetQantityItems(114) <= 0)
                                            {
                                                AddInventoryItem(114, 1);
                                            }
                                            else
                                                if (LobbyInventory.UZIModShop.Selected == true && GetQantityItems(135) <= 0)
                                                {
                                                    AddInventoryItem(135, 1);
                                                }
                                                else
                                                    if (LobbyInventory.M14Shop.Selected == true && GetQantityItems(118) <= 0)
                                                    {
                                                        AddInventoryItem(118, 1);
                                                    }
                                                    else
                                                        if (LobbyInventory.M14ModShop.Selected == true && GetQantityItems(133) <= 0)
                                                        {
                                                            AddInventoryItem(133, 1);
                                                        }
                                                        else
                                                            if (LobbyInventory.ShotgunBlokyShop.Selected == true && GetQantityItems(117) <= 0)
                                                            {
                                                                AddInventoryItem(117, 1);
                                                            }
                                                            else
                                                            {
                                                                if (GetQantityItems(126) <= 0)
                                                                {
                                                                    AddInventoryItem(126, 1);
                                                                }
                                                            }
        }
        else
        {
            // Builder games get only the default melee item 125; zombie games get no weapons from
            // this method.
            if (GameInfo.GameMode == "Builder")
            {
                if (GetQantityItems(125) <= 0)
                {
                    AddInventoryItem(125, 1);
                }
            }
        }
    }
        
    /// <summary>
    /// Strips the primary-weapon ids plus 136 and 137. Id 137 is also in DeleteExplosFromInventory;
    /// whichever runs second finds a count of 0 and skips it.
    /// </summary>
    public void DeleteMainGunsFromInventory()
    {
        if (GetQantityItems(120) > 0)
        {
            ReduceInventoryItem(120, GetQantityItems(120));
        }

        if (GetQantityItems(122) > 0)
        {
            ReduceInventoryItem(122, GetQantityItems(122));
        }

        if (GetQantityItems(123) > 0)
        {
            ReduceInventoryItem(123, GetQantityItems(123));
        }

        if (GetQantityItems(126) > 0)
        {
            ReduceInventoryItem(126, GetQantityItems(126));
        }

        if (GetQantityItems(117) > 0)
        {
            ReduceInventoryItem(117, GetQantityItems(117));
        }

        if (GetQantityItems(114) > 0)
        {
            ReduceInventoryItem(114, GetQantityItems(114));
        }

        if (GetQantityItems(118) > 0)
        {
            ReduceInventoryItem(118, GetQantityItems(118));
        }

        if (GetQantityItems(132) > 0)
        {
            ReduceInventoryItem(132, GetQantityItems(132));
        }

        if (GetQantityItems(133) > 0)
        {
            ReduceInventoryItem(133, GetQantityItems(133));
        }

        if (GetQantityItems(134) > 0)
        {
            ReduceInventoryItem(134, GetQantityItems(134));
        }

        if (GetQantityItems(135) > 0)
        {
            ReduceInventoryItem(135, GetQantityItems(135));
        }

        if (GetQantityItems(136) > 0)
        {
            ReduceInventoryItem(136, GetQantityItems(136));
        }

        if (GetQantityItems(137) > 0)
        {
            ReduceInventoryItem(137, GetQantityItems(137));
        }

        if (GetQantityItems(138) > 0)
        {
            ReduceInventoryItem(138, GetQantityItems(138));
        }

        if (GetQantityItems(139) > 0)
        {
            ReduceInventoryItem(139, GetQantityItems(139));
        }
    }

    /// <summary>
    /// Strips the three secondary ids that CheckAllInvItems can hand out.
    /// </summary>
    public void DeleteSecondaryGunsFromInventory()
    {
        if (GetQantityItems(119) > 0)
        {
            ReduceInventoryItem(119, GetQantityItems(119));
        }

        if (GetQantityItems(121) > 0)
        {
            ReduceInventoryItem(121, GetQantityItems(121));
        }

        if (GetQantityItems(115) > 0)
        {
            ReduceInventoryItem(115, GetQantityItems(115));
        }
    }

    /// <summary>
    /// Strips all four melee ids, the default 125 included, so CheckAllInvItems can hand out a
    /// fresh one.
    /// </summary>
    public void DeleteMeeleFromInventory()
    {
        if (GetQantityItems(125) > 0)
        {
            ReduceInventoryItem(125, GetQantityItems(125));
        }

        if (GetQantityItems(116) > 0)
        {
            ReduceInventoryItem(116, GetQantityItems(116));
        }

        if (GetQantityItems(113) > 0)
        {
            ReduceInventoryItem(113, GetQantityItems(113));
        }

        if (GetQantityItems(140) > 0)
        {
            ReduceInventoryItem(140, GetQantityItems(140));
        }
    }

    /// <summary>
    /// Strips the two explosive ids from the loadout plus 137, which zombie games give out.
    /// </summary>
    public void DeleteExplosFromInventory()
    {
        if (GetQantityItems(124) > 0)
        {
            ReduceInventoryItem(124, GetQantityItems(124));
        }

        if (GetQantityItems(131) > 0)
        {
            ReduceInventoryItem(131, GetQantityItems(131));
        }

        if (GetQantityItems(137) > 0)
        {
            ReduceInventoryItem(137, GetQantityItems(137));
        }
    }

    /// <summary>
    /// Gold text is written only while GoldCoinsPanel is active; silver text whenever its Text
    /// reference is set, using Unity's object-to-bool check. The "00000" format pads to at least
    /// five digits: 42 shows as 00042, while 123456 shows in full.
    /// </summary>
    public void UpdateGoldSilverCoins()
    {
        if (GoldCoinsPanel.activeSelf)
        {
            GoldCoinsText.text = LobbyInventory.GoldCoins.ToString("00000");
        }

        if (SilverCoinsText)
        {
            SilverCoinsText.text = LobbyInventory.SilverCoins.ToString("00000");
        }
    }

    public void OpenSelectBuildItemPanel()
    {
        SelectBuildItemPanel.SetActive(true);
    }

    public void CloseSelectBuildItemPanel()
    {
        SelectBuildItemPanel.SetActive(false);
    }

    /// <summary>
    /// Called by name through Invoke from ChangeItem, so renaming it breaks that call without a
    /// compile error. Shows the model for the player's side ("Terror" gets the red block, any other
    /// id the blue one), sets the reach to 25, sends "EmptyHand" to the others and activates
    /// EmptyHandGO, which makes ChangeItem skip the weapon-to-block switch on later calls.
    /// </summary>
    public void GetBlockInHand()
    {
        if (GameInfo.PlayerID == "Terror")
        {
            PlayerAnimation.Instance.BlockRed.SetActive(true);
        }
        else
        {
            PlayerAnimation.Instance.BlockBlue.SetActive(true);
        }
        PlayerControl.Instance.Range = 25;
        PhotonServer.Instance.SendAnimationToAllEnemies("EmptyHand");
        PlayerAnimation.Instance.EmptyHandGO.gameObject.SetActive(true);
        ReloadButton.Instance.UpdateClip();
    }

    /// <summary>
    /// Takes a block name from the UI. The hand is switched only while EmptyHandGO is inactive and
    /// the player holds any of block 33 or 28; the name-to-id mapping and texturing below run on
    /// every call regardless.
    /// </summary>
    public void ChangeItem(string item)
    {
        if (!PlayerAnimation.Instance.EmptyHandGO.activeSelf)
        {
            if (Instance.GetQantityItems(33) > 0 || Instance.GetQantityItems(28) > 0)
            {
                if (GameInfo.GameMode == "Builder")
                {
                    // Brush.Instance is tested before use, and its panel is hidden only in
                    // "Builder" games.
                    if (Brush.Instance)
                    {
                        Brush.Instance.ShowBrushPanel(false);
                    }
                }

                // Delayed by 0.8 seconds while the weapon is saved and hidden. The block appears
                // only after this; the texture step below has already textured it.
                Invoke("GetBlockInHand", 0.8f);
                ReloadButton.Instance.SaveAmmo();
                PlayerAnimation.Instance.HideSelectedWeapoons();
                PlayerAnimation.Instance.DisableSelectedWeapoon();
            }
        }

		// Maps the name to a block id by exact, case-sensitive match. A name not listed leaves
		// SelectedItem at its previous value, and the texture step below still runs with that
		// value.
		if (item == "Grass")
        {
			SelectedItem = 6;
        }
        else
            if (item == "Dirt")
            {
                SelectedItem = 1;
            }
            else
                if (item == "Stone")
                {
                    SelectedItem = 11;
                }
                else
                    if (item == "Sand")
                    {
                        SelectedItem = 16;
                    }
                    else
                        if (item == "Snow")
                        {
                            SelectedItem = 21;
                        }
                        else
                            if (item == "GrayBriks")
                            {
                                SelectedItem = 23;
                            }
                            else
			if (item == "BlueBriks")
			{
				SelectedItem = 28;
			}
                                else
			if (item == "RedBriks")
			{
				SelectedItem = 33;
			}
				                        else
                                                        if (item == "Window")
                                                        {
                                                            SelectedItem = 39;
                                                        }
                                                        else
                                                            if (item == "Steel")
                                                            {
                                                                SelectedItem = 38;
                                                            }
                                                            else
							if (item == "Ground")
							{
								SelectedItem = 41;
							}
							else 
							if (item == "NewGround")
							{
								SelectedItem = 46;
							}
							else
							if (item == "TreeTrunk")
							{
								SelectedItem = 51;
							}
							else
							if (item == "TreeBirch")
							{
								SelectedItem = 56;
							}
							else
							if (item == "TreeLeaves")
							{
								SelectedItem = 61;
							}
							else
							if (item == "SakuraLeaves")
							{
								SelectedItem = 62;
							}
							else
							if (item == "GoldBriks")
							{
								SelectedItem = 63;
							}
							else
							if (item == "Planks")
							{
								SelectedItem = 68;
							}
							else
							if (item == "SimpleBriks")
							{
								SelectedItem = 73;
							}
							else
							if (item == "Lava")
							{
								SelectedItem = 78;

							}
							else
							if (item == "Sunflower")
							{
								SelectedItem = 100;

							}
							else
							if (item == "RedFlower")
							{
								SelectedItem = 101;

							}
							else
							if (item == "RedFlower2")
							{
								SelectedItem = 102;

							}
							else
							if (item == "RedMushroom")
							{
								SelectedItem = 103;

							}
							else
							if (item == "BlueMushroom")
							{
								SelectedItem = 104;

							}
							else
							if (item == "YelowMushroom")
							{
								SelectedItem = 105;

							}
							else
							if (item == "2Mushrooms")
							{
								SelectedItem = 106;

							}
							else
							if (item == "PinkFlower")
							{
								SelectedItem = 107;

							}
							else
							if (item == "PinkLian")
							{
								SelectedItem = 108;

							}
							else
							if (item == "Grass1")
							{
								SelectedItem = 109;

							}
							else
							if (item == "GoldGrass")
							{
								SelectedItem = 110;

							}
							else
							if (item == "Brick")
							{
								SelectedItem = 111;

							}
							else
							if (item == "Bush")
							{
								SelectedItem = 112;

							}
							else
							if (item == "BlackBriks")
							{
								SelectedItem = 82;
							}
							else if (item == "WhiteBriks")
							{
                                SelectedItem = 84;

                            }
							else if (item == "RederBriks")
							{
                                SelectedItem = 86;

                            }
							else if (item == "YellowBriks")
							{
                                SelectedItem = 88;

                            }
							else if (item == "GreenBriks")
							{
                                SelectedItem = 90;

                            }
							else if (item == "BluerBriks")
							{
                                SelectedItem = 92;

                            }
                            else if (item == "PurpleBriks")
							{
                                SelectedItem = 96;
                            }

		
        // The texture offset comes from the block's atlas coordinates. With x = 3, y = 5 and the
        // red block, the offset is (3 * TextureUnit, 6 * TextureUnit). The red block adds 1 to y
        // and the blue one adds 2. The team's block is the one shown (GetBlockInHand), so it gets
        // the texture even while the switch has not shown it yet.
        if (GameInfo.PlayerID == "Terror")
        {
											// Ids from 100 up (the flower, mushroom, grass,
											// "Brick" and "Bush" names above) take their atlas
											// coordinates from VTexture[2]; lower ids take
											// VTexture[0]. Only BlockRed is retextured in this
											// branch.
											if (SelectedItem >= 100)
											{
												// Engine.Instance.lBlocks is indexed by
												// SelectedItem, so every id chosen above needs an
												// entry there carrying a Voxel component.
												PlayerAnimation.Instance.BlockRed.GetComponent<SkinnedMeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(Engine.Instance.lBlocks[
													SelectedItem].GetComponent
													<Voxel>().VTexture[2].x  * Engine.TextureUnit,
													(Engine.Instance.lBlocks[SelectedItem].GetComponent<Voxel>().VTexture[2].y + 1) * Engine.TextureUnit));
											}
											else
											{
												PlayerAnimation.Instance.BlockRed.GetComponent<SkinnedMeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(Engine.Instance.lBlocks[
													SelectedItem].GetComponent
													<Voxel>().VTexture[0].x  * Engine.TextureUnit,
													(Engine.Instance.lBlocks[SelectedItem].GetComponent<Voxel>().VTexture[0].y + 1) * Engine.TextureUnit));
											}
        }
        else
            {
												// Same index split as the red branch; only BlockBlue
												// is retextured here, matching the model
												// GetBlockInHand shows for any PlayerID other than
												// "Terror".
												if (SelectedItem >= 100)
												{
													PlayerAnimation.Instance.BlockBlue.GetComponent<SkinnedMeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(Engine.Instance.lBlocks[
														SelectedItem].GetComponent
														<Voxel>().VTexture[2].x  * Engine.TextureUnit,
														(Engine.Instance.lBlocks[SelectedItem].GetComponent<Voxel>().VTexture[2].y + 2) * Engine.TextureUnit));
												}
												else
												{
													PlayerAnimation.Instance.BlockBlue.GetComponent<SkinnedMeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(Engine.Instance.lBlocks[
														SelectedItem].GetComponent
														<Voxel>().VTexture[0].x  * Engine.TextureUnit,
														(Engine.Instance.lBlocks[SelectedItem].GetComponent<Voxel>().VTexture[0].y + 2) * Engine.TextureUnit));
												}
        }
    }
}
