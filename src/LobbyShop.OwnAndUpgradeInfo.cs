/*
 * Handles two shop steps for weapons: granting an item that has just been bought, and filling in
 * the upgrade panel for the item the shop has selected. ByItemItself marks the given item as owned
 * at level 1 and makes it the selected weapon of its group. It swaps the buy and select buttons
 * for the unselect button, starts two LogIn coroutines, then refreshes the weapon parameters and
 * the price display. UpdateUpgradeInfo reads the selected item's stats and level from
 * LobbyInventory and works out the next upgrade's silver and gold price and the stat gains to
 * show. It then shows, enables or hides the upgrade buttons and texts, which are shared UI objects
 * held by this partial class.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyShop : MonoBehaviour
{
    /// <summary>
    /// Records a purchase of Item in LobbyInventory and updates the buy, select and unselect
    /// buttons to match. The state changes happen before the save coroutines and the display
    /// refresh at the end, so those calls see the item as owned and selected.
    /// </summary>
    public void ByItemItself(ShopItem Item)
    {
        // Runs for every Item, including one with no branch below, so the buy button is always
        // left clickable even though each matching branch then hides it.
        ByButton.GetComponent<Button>().interactable = true;
        // These are separate if blocks, not an else-if chain, but Item holds one value, so at most
        // one block runs. An item with no block here changes no inventory entry but still reaches
        // the coroutines and refresh calls at the end.
        if (Item == ShopItem.MP5)
        {
            LobbyInventory.MP5Shop.Byed = true;
            // Level is set to 1 unconditionally, so calling this for an item that is already owned
            // at a higher level puts it back to level 1.
            LobbyInventory.MP5Shop.Level = 1;
            // Selected is set only after this call, so whatever the unselect call resets, the
            // bought item ends up selected.
            UnselectAllPrimaryWeapoons();
            LobbyInventory.MP5Shop.Selected = true;
            // After a purchase the item is owned and selected, so only the unselect button stays
            // visible.
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.AK47)
        {
            LobbyInventory.AK47Shop.Byed = true;
            LobbyInventory.AK47Shop.Level = 1;
            UnselectAllPrimaryWeapoons();
            LobbyInventory.AK47Shop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.M14)
        {
            LobbyInventory.M14Shop.Byed = true;
            LobbyInventory.M14Shop.Level = 1;
            UnselectAllPrimaryWeapoons();
            LobbyInventory.M14Shop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.UZI)
        {
            LobbyInventory.UZIShop.Byed = true;
            LobbyInventory.UZIShop.Level = 1;
            UnselectAllPrimaryWeapoons();
            LobbyInventory.UZIShop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.Sniper)
        {
            LobbyInventory.SniperShop.Byed = true;
            LobbyInventory.SniperShop.Level = 1;
            UnselectAllPrimaryWeapoons();
            LobbyInventory.SniperShop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.Shotgun)
        {
            LobbyInventory.ShotgunShop.Byed = true;
            LobbyInventory.ShotgunShop.Level = 1;
            UnselectAllPrimaryWeapoons();
            LobbyInventory.ShotgunShop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.ShotgunBloky)
        {
            LobbyInventory.ShotgunBlokyShop.Byed = true;
            LobbyInventory.ShotgunBlokyShop.Level = 1;
            UnselectAllPrimaryWeapoons();
            LobbyInventory.ShotgunBlokyShop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.Glok)
        {
            LobbyInventory.GlokShop.Byed = true;
            LobbyInventory.GlokShop.Level = 1;
            // Glok, DesertEagle and Beretta use the secondary unselect call instead of the primary
            // one used by the seven weapons above.
            UnselectAllSecondaryWeapoons();
            LobbyInventory.GlokShop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.DesertEagle)
        {
            LobbyInventory.DesertEagleShop.Byed = true;
            LobbyInventory.DesertEagleShop.Level = 1;
            UnselectAllSecondaryWeapoons();
            LobbyInventory.DesertEagleShop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.Beretta)
        {
            LobbyInventory.BerettaShop.Byed = true;
            LobbyInventory.BerettaShop.Level = 1;
            UnselectAllSecondaryWeapoons();
            LobbyInventory.BerettaShop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.Knife)
        {
            LobbyInventory.KnifeShop.Byed = true;
            LobbyInventory.KnifeShop.Level = 1;
            // Knife, Karambit, Hatchet and Katana use the melee unselect call.
            UnselectAllMeele();
            LobbyInventory.KnifeShop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.Karambit)
        {
            LobbyInventory.KarambitShop.Byed = true;
            LobbyInventory.KarambitShop.Level = 1;
            UnselectAllMeele();
            LobbyInventory.KarambitShop.Selected = true;
            // Karambit is the only branch that also hides RentHardButton. Every other branch
            // leaves that button as it was.
            RentHardButton.SetActive(false);
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.Hatchet)
        {
            LobbyInventory.HatchetShop.Byed = true;
            LobbyInventory.HatchetShop.Level = 1;
            UnselectAllMeele();
            LobbyInventory.HatchetShop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.Katana)
        {
            LobbyInventory.KatanaShop.Byed = true;
            LobbyInventory.KatanaShop.Level = 1;
            UnselectAllMeele();
            LobbyInventory.KatanaShop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (Item == ShopItem.Bazooka)
        {
            LobbyInventory.BazookaShop.Byed = true;
            LobbyInventory.BazookaShop.Level = 1;
            // Bazooka is the only item here that uses the explosive unselect call.
            UnselectAllExplos();
            LobbyInventory.BazookaShop.Selected = true;
            ByButton.SetActive(false);
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        // Both coroutines are started in the same call and are not awaited. The two refresh calls
        // below run straight away, without waiting for either coroutine to finish.
        StartCoroutine(LogIn.Instance.SetGunsUserData());
        StartCoroutine(LogIn.Instance.SetActiveWeapoonUserData());
        // These refresh calls come after the inventory change, so they read the new Byed, Level
        // and Selected values.
        FillWeapoonParameters();
        CalculatePriceAndAbility();
    }

    /// <summary>
    /// Fills the upgrade panel for LobbyShop.ShopInterface.SelectedItem. Only MP5, AK47, M14, UZI,
    /// Sniper, Shotgun, ShotgunBloky and DesertEagle have branches. Glok, Beretta, the melee
    /// weapons and Bazooka keep the sentinel values, so their upgrade buttons are hidden and every
    /// upgrade text is cleared.
    /// </summary>
    public void UpdateUpgradeInfo()
    {
        // 99999 is a sentinel for no price and no level. It stays in place for items without a
        // branch and for levels outside 1 to 6.
        int silverPrice = 99999;
        int goldPrice = 99999;
        int level = 99999;
        // These stay 0 for items without a branch. They are then used only in the log line,
        // because the gain texts are cleared in that case.
        int damage = 0;
        int fireRate = 0;
        int accuracy = 0;
        // An else-if chain, so exactly one branch or none reads from LobbyInventory.
        if (LobbyShop.ShopInterface.SelectedItem == ShopItem.MP5)
        {
            damage = (int)LobbyInventory.MP5Shop.Damage;
            // FireRate is scaled by 100 and truncated by the int cast. A FireRate of 0.125 gives
            // 12.
            fireRate = (int)(LobbyInventory.MP5Shop.FireRate * 100f);
            accuracy = (int)LobbyInventory.MP5Shop.Accuracy;
            // The silver price is Weight times a multiplier that grows with the level. The gold
            // price is Weight divided by a divisor that shrinks with the level. Both are
            // rounded to the nearest int. For Weight 1000 at level 1: silver 500 and gold 1000 /
            // 23.08 = 43.3, which rounds to 43.
            if (LobbyInventory.MP5Shop.Level == 1)
            {
                // The magazine text is a fixed string chosen per item and level and shown as-is.
                // MP5, AK47 and M14 all use the same string at every level from 1 to 5.
                AddMagazineText.text = "+2/+6";
                level = 1;
                silverPrice = Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight * 0.5f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight / 23.08f);
            }
            else if (LobbyInventory.MP5Shop.Level == 2)
            {
                AddMagazineText.text = "+2/+6";
                level = 2;
                silverPrice = Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight * 0.7f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight / 18.75f);
            }
            else if (LobbyInventory.MP5Shop.Level == 3)
            {
                AddMagazineText.text = "+2/+6";
                level = 3;
                // Level 3 multiplies by 1 and divides by 15. For Weight 1000 that gives a silver
                // price of 1000, and a gold price of 66.67, which rounds to 67.
                silverPrice = Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight * 1f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight / 15f);
            }
            else if (LobbyInventory.MP5Shop.Level == 4)
            {
                AddMagazineText.text = "+2/+6";
                level = 4;
                silverPrice = Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight * 1.4f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight / 12.5f);
            }
            else if (LobbyInventory.MP5Shop.Level == 5)
            {
                AddMagazineText.text = "+2/+6";
                level = 5;
                silverPrice = Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight * 2f);
                // Level 5 has the highest multiplier and the smallest divisor. For Weight 1000
                // that gives a silver price of 2000, and a gold price of 1000 / 11.1 = 90.09,
                // which rounds to 90.
                goldPrice = Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight / 11.1f);
            }
            else if (LobbyInventory.MP5Shop.Level == 6)
            {
                // Level 6 sets only the level. Both prices keep the sentinel, so the upgrade
                // buttons are hidden below and the level check shows the maximal-upgrade text.
                // AddMagazineText is not set here, but the maximal branch clears it.
                level = 6;
            }
        }
        else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.AK47)
        {
            // AK47 uses the same price table, magazine text and stat scaling as MP5.
            damage = (int)LobbyInventory.AK47Shop.Damage;
            fireRate = (int)(LobbyInventory.AK47Shop.FireRate * 100f);
            accuracy = (int)LobbyInventory.AK47Shop.Accuracy;
            if (LobbyInventory.AK47Shop.Level == 1)
            {
                AddMagazineText.text = "+2/+6";
                level = 1;
                silverPrice = Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight * 0.5f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight / 23.08f);
            }
            else if (LobbyInventory.AK47Shop.Level == 2)
            {
                AddMagazineText.text = "+2/+6";
                level = 2;
                silverPrice = Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight * 0.7f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight / 18.75f);
            }
            else if (LobbyInventory.AK47Shop.Level == 3)
            {
                AddMagazineText.text = "+2/+6";
                level = 3;
                silverPrice = Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight * 1f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight / 15f);
            }
            else if (LobbyInventory.AK47Shop.Level == 4)
            {
                AddMagazineText.text = "+2/+6";
                level = 4;
                silverPrice = Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight * 1.4f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight / 12.5f);
            }
            else if (LobbyInventory.AK47Shop.Level == 5)
            {
                AddMagazineText.text = "+2/+6";
                level = 5;
                silverPrice = Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight * 2f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight / 11.1f);
            }
            else if (LobbyInventory.AK47Shop.Level == 6)
            {
                level = 6;
            }
        }
        else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.M14)
        {
            // M14 also matches MP5 exactly: same multipliers, divisors and magazine text.
            damage = (int)LobbyInventory.M14Shop.Damage;
            fireRate = (int)(LobbyInventory.M14Shop.FireRate * 100f);
            accuracy = (int)LobbyInventory.M14Shop.Accuracy;
            if (LobbyInventory.M14Shop.Level == 1)
            {
                AddMagazineText.text = "+2/+6";
                level = 1;
                silverPrice = Mathf.RoundToInt(LobbyInventory.M14Shop.Weight * 0.5f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.M14Shop.Weight / 23.08f);
            }
            else if (LobbyInventory.M14Shop.Level == 2)
            {
                AddMagazineText.text = "+2/+6";
                level = 2;
                silverPrice = Mathf.RoundToInt(LobbyInventory.M14Shop.Weight * 0.7f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.M14Shop.Weight / 18.75f);
            }
            else if (LobbyInventory.M14Shop.Level == 3)
            {
                AddMagazineText.text = "+2/+6";
                level = 3;
                silverPrice = Mathf.RoundToInt(LobbyInventory.M14Shop.Weight * 1f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.M14Shop.Weight / 15f);
            }
            else if (LobbyInventory.M14Shop.Level == 4)
            {
                AddMagazineText.text = "+2/+6";
                level = 4;
                silverPrice = Mathf.RoundToInt(LobbyInventory.M14Shop.Weight * 1.4f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.M14Shop.Weight / 12.5f);
            }
            else if (LobbyInventory.M14Shop.Level == 5)
            {
                AddMagazineText.text = "+2/+6";
                level = 5;
                silverPrice = Mathf.RoundToInt(LobbyInventory.M14Shop.Weight * 2f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.M14Shop.Weight / 11.1f);
            }
            else if (LobbyInventory.M14Shop.Level == 6)
            {
                level = 6;
            }
        }
        else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.UZI)
        {
            // UZI keeps the shared price table, and only its magazine string differs from the MP5
            // group.
            damage = (int)LobbyInventory.UZIShop.Damage;
            fireRate = (int)(LobbyInventory.UZIShop.FireRate * 100f);
            accuracy = (int)LobbyInventory.UZIShop.Accuracy;
            if (LobbyInventory.UZIShop.Level == 1)
            {
                AddMagazineText.text = "+2/+8";
                level = 1;
                silverPrice = Mathf.RoundToInt(LobbyInventory.UZIShop.Weight * 0.5f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.UZIShop.Weight / 23.08f);
            }
            else if (LobbyInventory.UZIShop.Level == 2)
            {
                AddMagazineText.text = "+2/+8";
                level = 2;
                silverPrice = Mathf.RoundToInt(LobbyInventory.UZIShop.Weight * 0.7f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.UZIShop.Weight / 18.75f);
            }
            else if (LobbyInventory.UZIShop.Level == 3)
            {
                AddMagazineText.text = "+2/+8";
                level = 3;
                silverPrice = Mathf.RoundToInt(LobbyInventory.UZIShop.Weight * 1f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.UZIShop.Weight / 15f);
            }
            else if (LobbyInventory.UZIShop.Level == 4)
            {
                AddMagazineText.text = "+2/+8";
                level = 4;
                silverPrice = Mathf.RoundToInt(LobbyInventory.UZIShop.Weight * 1.4f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.UZIShop.Weight / 12.5f);
            }
            else if (LobbyInventory.UZIShop.Level == 5)
            {
                AddMagazineText.text = "+2/+8";
                level = 5;
                silverPrice = Mathf.RoundToInt(LobbyInventory.UZIShop.Weight * 2f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.UZIShop.Weight / 11.1f);
            }
            else if (LobbyInventory.UZIShop.Level == 6)
            {
                level = 6;
            }
        }
        else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Sniper)
        {
            // Sniper damage is halved and truncated before the gain is computed. Later it also
            // gets the smaller damage factor, so its shown gain is a quarter of what the unhalved
            // value would give with the standard factor.
            damage = (int)(LobbyInventory.SniperShop.Damage / 2f);
            fireRate = (int)(LobbyInventory.SniperShop.FireRate * 100f);
            accuracy = (int)LobbyInventory.SniperShop.Accuracy;
            if (LobbyInventory.SniperShop.Level == 1)
            {
                // Unlike the MP5 group, the Sniper's magazine string changes from level to level.
                AddMagazineText.text = "+1/+6";
                level = 1;
                silverPrice = Mathf.RoundToInt(LobbyInventory.SniperShop.Weight * 0.5f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.SniperShop.Weight / 23.08f);
            }
            else if (LobbyInventory.SniperShop.Level == 2)
            {
                AddMagazineText.text = "+1/+8";
                level = 2;
                silverPrice = Mathf.RoundToInt(LobbyInventory.SniperShop.Weight * 0.7f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.SniperShop.Weight / 18.75f);
            }
            else if (LobbyInventory.SniperShop.Level == 3)
            {
                AddMagazineText.text = "+1/+2";
                level = 3;
                silverPrice = Mathf.RoundToInt(LobbyInventory.SniperShop.Weight * 1f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.SniperShop.Weight / 15f);
            }
            else if (LobbyInventory.SniperShop.Level == 4)
            {
                AddMagazineText.text = "+1/+2";
                level = 4;
                silverPrice = Mathf.RoundToInt(LobbyInventory.SniperShop.Weight * 1.4f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.SniperShop.Weight / 12.5f);
            }
            else if (LobbyInventory.SniperShop.Level == 5)
            {
                AddMagazineText.text = "+1/+2";
                level = 5;
                silverPrice = Mathf.RoundToInt(LobbyInventory.SniperShop.Weight * 2f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.SniperShop.Weight / 11.1f);
            }
            else if (LobbyInventory.SniperShop.Level == 6)
            {
                level = 6;
            }
        }
        else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Shotgun)
        {
            // Shotgun uses the standard damage scaling and the shared price table, with its own
            // magazine string at each level.
            damage = (int)LobbyInventory.ShotgunShop.Damage;
            fireRate = (int)(LobbyInventory.ShotgunShop.FireRate * 100f);
            accuracy = (int)LobbyInventory.ShotgunShop.Accuracy;
            if (LobbyInventory.ShotgunShop.Level == 1)
            {
                AddMagazineText.text = "+1/+4";
                level = 1;
                silverPrice = Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight * 0.5f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight / 23.08f);
            }
            else if (LobbyInventory.ShotgunShop.Level == 2)
            {
                // At level 2 the Shotgun shows the literal "+0/+0", so the text is still filled in
                // even though both numbers are zero.
                AddMagazineText.text = "+0/+0";
                level = 2;
                silverPrice = Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight * 0.7f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight / 18.75f);
            }
            else if (LobbyInventory.ShotgunShop.Level == 3)
            {
                AddMagazineText.text = "+1/+0";
                level = 3;
                silverPrice = Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight * 1f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight / 15f);
            }
            else if (LobbyInventory.ShotgunShop.Level == 4)
            {
                AddMagazineText.text = "+0/+2";
                level = 4;
                silverPrice = Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight * 1.4f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight / 12.5f);
            }
            else if (LobbyInventory.ShotgunShop.Level == 5)
            {
                AddMagazineText.text = "+0/+6";
                level = 5;
                silverPrice = Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight * 2f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight / 11.1f);
            }
            else if (LobbyInventory.ShotgunShop.Level == 6)
            {
                level = 6;
            }
        }
        else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.ShotgunBloky)
        {
            // ShotgunBloky keeps one magazine string for levels 1 to 4 and a different one at
            // level 5.
            damage = (int)LobbyInventory.ShotgunBlokyShop.Damage;
            fireRate = (int)(LobbyInventory.ShotgunBlokyShop.FireRate * 100f);
            accuracy = (int)LobbyInventory.ShotgunBlokyShop.Accuracy;
            if (LobbyInventory.ShotgunBlokyShop.Level == 1)
            {
                AddMagazineText.text = "+1/+4";
                level = 1;
                silverPrice = Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight * 0.5f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight / 23.08f);
            }
            else if (LobbyInventory.ShotgunBlokyShop.Level == 2)
            {
                AddMagazineText.text = "+1/+4";
                level = 2;
                silverPrice = Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight * 0.7f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight / 18.75f);
            }
            else if (LobbyInventory.ShotgunBlokyShop.Level == 3)
            {
                AddMagazineText.text = "+1/+4";
                level = 3;
                silverPrice = Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight * 1f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight / 15f);
            }
            else if (LobbyInventory.ShotgunBlokyShop.Level == 4)
            {
                AddMagazineText.text = "+1/+4";
                level = 4;
                silverPrice = Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight * 1.4f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight / 12.5f);
            }
            else if (LobbyInventory.ShotgunBlokyShop.Level == 5)
            {
                AddMagazineText.text = "+0/+8";
                level = 5;
                silverPrice = Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight * 2f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight / 11.1f);
            }
            else if (LobbyInventory.ShotgunBlokyShop.Level == 6)
            {
                level = 6;
            }
        }
        else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.DesertEagle)
        {
            // DesertEagle halves damage like the Sniper, and it is the other item that gets the
            // smaller damage factor further down.
            damage = (int)(LobbyInventory.DesertEagleShop.Damage / 2f);
            fireRate = (int)(LobbyInventory.DesertEagleShop.FireRate * 100f);
            accuracy = (int)LobbyInventory.DesertEagleShop.Accuracy;
            if (LobbyInventory.DesertEagleShop.Level == 1)
            {
                AddMagazineText.text = "+0/+5";
                level = 1;
                silverPrice = Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight * 0.5f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight / 23.08f);
            }
            else if (LobbyInventory.DesertEagleShop.Level == 2)
            {
                AddMagazineText.text = "+1/+7";
                level = 2;
                silverPrice = Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight * 0.7f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight / 18.75f);
            }
            else if (LobbyInventory.DesertEagleShop.Level == 3)
            {
                AddMagazineText.text = "+1/+2";
                level = 3;
                silverPrice = Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight * 1f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight / 15f);
            }
            else if (LobbyInventory.DesertEagleShop.Level == 4)
            {
                AddMagazineText.text = "+0/+14";
                level = 4;
                silverPrice = Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight * 1.4f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight / 12.5f);
            }
            else if (LobbyInventory.DesertEagleShop.Level == 5)
            {
                AddMagazineText.text = "+0/+7";
                level = 5;
                silverPrice = Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight * 2f);
                goldPrice = Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight / 11.1f);
            }
            else if (LobbyInventory.DesertEagleShop.Level == 6)
            {
                level = 6;
            }
        }
        // For items without a branch this logs level 99999 with zero damage, speed and accuracy.
        Debug.Log("Upgrade num " + level + " Damage " + damage + " Speed " + fireRate + " Accuracy " + accuracy);
        // In every branch shown, silverPrice and goldPrice are set together, so checking
        // silverPrice alone is enough to decide whether both prices are valid.
        if (silverPrice != 99999)
        {
            UpgradeHardButton.SetActive(true);
            // The price is written to the first Text component found on the button or its
            // children.
            UpgradeHardButton.GetComponentInChildren<Text>().text = goldPrice.ToString();
            // A price equal to the current gold balance still counts as affordable. The button
            // stays visible but cannot be clicked when the price is higher.
            if (goldPrice <= LobbyInventory.GoldCoins)
            {
                UpgradeHardButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                UpgradeHardButton.GetComponent<Button>().interactable = false;
            }
            UpgradeSoftButton.SetActive(true);
            UpgradeSoftButton.GetComponentInChildren<Text>().text = silverPrice.ToString();
            // The silver button is checked against SilverCoins on its own, so one currency can be
            // affordable while the other is not.
            if (silverPrice <= LobbyInventory.SilverCoins)
            {
                UpgradeSoftButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                UpgradeSoftButton.GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            // Hidden both for items without a branch and at level 6, since neither case sets a
            // price.
            UpgradeHardButton.SetActive(false);
            UpgradeSoftButton.SetActive(false);
        }
        // The text shows the current level as "Upgrade to level". Level 0 or
        // any value above 6 keeps the sentinel, so everything is cleared.
        if (level != 99999)
        {
            // Levels above 6 never reach this point because they keep the sentinel, so this else
            // branch is taken only at level 6.
            if (level <= 5)
            {
                // The gain uses half the standard factor here. With the halving above, a raw
                // Sniper damage of 80 becomes 40, then 40 × 0.0125 = 0.5, which rounds up to +1.
                // An MP5 with damage 40 gives 40 × 0.025 = 1, also +1.
                if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Sniper || LobbyShop.ShopInterface.SelectedItem == ShopItem.DesertEagle)
                {
                    AddDamageText.text = "+" + Mathf.Ceil(damage * 0.0125f).ToString();
                }
                else
                {
                    // Mathf.Ceil turns any positive fraction into at least 1, so every weapon with
                    // nonzero damage shows a gain of at least +1. A damage of 0 shows +0.
                    AddDamageText.text = "+" + Mathf.Ceil(damage * 0.025f).ToString();
                }
                // The accuracy gain is the accuracy times 0.01 plus 0.01 for each level reached,
                // rounded up, as ApplyUpgradeSelectedWeapoon adds it.
                AddAccuracyText.text = "+" + Mathf.Ceil(accuracy * (0.01f + level / 100f)).ToString();
                // fireRate * 0.02 * 100 is fireRate * 2. A fire rate of 0.1 gives fireRate 10 and a
                // shown gain of +20.
                AddSpeedText.text = "+" + Mathf.Ceil(fireRate * 0.02f * 100f).ToString();
                // Any language value other than "RU" or "UA", including an unset one, falls
                // through to the English text.
                if (GameInfo.Lang == "RU")
                {
                    // The "00" format pads the level to two digits, so level 3 shows as "03".
                    UpgradeText.text = MenuLang.UpgradeToLevelRU + level.ToString("00");
                }
                else if (GameInfo.Lang == "UA")
                {
                    UpgradeText.text = MenuLang.UpgradeToLevelUA + level.ToString("00");
                }
                else
                {
                    UpgradeText.text = "Upgrade to level: " + level.ToString("00");
                }
            }
            else
            {
                // Reached only at level 6, where no further upgrade is priced.
                if (GameInfo.Lang == "RU")
                {
                    UpgradeText.text = MenuLang.MaximalUpgradeRU;
                }
                else if (GameInfo.Lang == "UA")
                {
                    UpgradeText.text = MenuLang.MaximalUpgradeUA;
                }
                else
                {
                    UpgradeText.text = "Maximal upgrade";
                }
                // All four gain texts are cleared at maximum level. This includes AddMagazineText,
                // which might otherwise still hold a string set earlier.
                AddDamageText.text = string.Empty;
                AddAccuracyText.text = string.Empty;
                AddSpeedText.text = string.Empty;
                AddMagazineText.text = string.Empty;
            }
        }
        else
        {
            // The sentinel case also clears UpgradeText, so the panel is blank for items this
            // method does not handle.
            AddDamageText.text = string.Empty;
            AddAccuracyText.text = string.Empty;
            AddSpeedText.text = string.Empty;
            AddMagazineText.text = string.Empty;
            UpgradeText.text = string.Empty;
        }
    }
}
