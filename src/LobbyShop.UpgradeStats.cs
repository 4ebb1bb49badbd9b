/*
 * Applies weapon upgrades bought in the lobby shop by editing per-weapon stat records reached
 * through LobbyInventory. ApplyUpgradeSelectedWeapoon picks the record for the given item. When
 * the requested level is above the stored one, it moves that record up by exactly one level,
 * changing MaxAmmo, TotalAmmoConst, Damage, FireRate and Accuracy. Each weapon has its own
 * hard-coded table of ammo increments per level, while damage, fire rate and accuracy use shared
 * percentage formulas. Whether or not any record changed, LobbyInventory.AddAllAmmo then runs and
 * the requested level is logged.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Security;

public partial class LobbyShop : MonoBehaviour
{
    /// <summary>
    /// Item selects which weapon record to change and UpgradeNum is the level being requested. A
    /// change happens only when UpgradeNum is greater than that record's Level, and even then only
    /// one level is applied. For example, a request for level 4 on a level-1 weapon moves it to
    /// level 2, and two more calls are needed to reach 4. Branches exist only for levels 0 to 5, so
    /// a record at 6 or higher is left as it is. A ShopItem value with no branch here changes no
    /// record.
    /// </summary>
    public void ApplyUpgradeSelectedWeapoon(ShopItem Item, int UpgradeNum)
    {
        // The item test and the level test share one condition. So when Item is MP5 but UpgradeNum
        // is not above Level, control falls through to the remaining else-if tests, none of which
        // match MP5, and no stat changes.
        if (Item == ShopItem.MP5 && UpgradeNum > LobbyInventory.MP5Shop.Level)
        {
            // The step from 0 to 1 only sets Level and touches no stat, so level-1 stats are
            // whatever the record already held. Every later step adds to the current values, so
            // the changes compound on stats raised by earlier calls.
            if (LobbyInventory.MP5Shop.Level == 0)
                LobbyInventory.MP5Shop.Level = 1;
            else if (LobbyInventory.MP5Shop.Level == 1)
            {
                // Each MP5 step from level 1 to 6 adds 2 to MaxAmmo and 6 to TotalAmmoConst, so
                // the five steps add 10 and 30 in total. The later MP5 branches repeat these
                // amounts one by one, so changing an increment means editing each branch.
                LobbyInventory.MP5Shop.MaxAmmo += 2;
                LobbyInventory.MP5Shop.TotalAmmoConst += 6;
                // Level is raised before the stat lines. This does not affect them, because none
                // of them reads Level; the accuracy line reads UpgradeNum instead, so its factor
                // follows the requested level rather than the level just reached.
                LobbyInventory.MP5Shop.Level++;
                // Damage grows by 2.5% of its current value, rounded up by Mathf.Ceil, so any
                // positive damage gains at least 1. For example, 40 gives Ceil(1.0) = 1 and
                // becomes 41, while 100 gives Ceil(2.5) = 3 and becomes 103.
                LobbyInventory.MP5Shop.Damage += Mathf.Ceil(LobbyInventory.MP5Shop.Damage * 0.025f);
                // FireRate is multiplied by 0.98 with no rounding, so it shrinks a little each
                // step, keeps its sign and never reaches zero. For example, 0.1 becomes 0.098, and
                // five steps scale the starting value by about 0.904.
                LobbyInventory.MP5Shop.FireRate -= LobbyInventory.MP5Shop.FireRate * 0.02f;
                // The factor is 0.01 plus 0.01 for each level above the first, and Ceil rounds
                // the bonus up, so a positive accuracy gains at least 1 per step. For example, the
                // step to level 2 gives 50 × 0.02 = 1, giving 51.
                LobbyInventory.MP5Shop.Accuracy += Mathf.Ceil(LobbyInventory.MP5Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.MP5Shop.Level == 2)
            {
                LobbyInventory.MP5Shop.MaxAmmo += 2;
                LobbyInventory.MP5Shop.TotalAmmoConst += 6;
                LobbyInventory.MP5Shop.Level++;
                LobbyInventory.MP5Shop.Damage += Mathf.Ceil(LobbyInventory.MP5Shop.Damage * 0.025f);
                LobbyInventory.MP5Shop.FireRate -= LobbyInventory.MP5Shop.FireRate * 0.02f;
                // The subtraction UpgradeNum - 1 is done as an int, but dividing by 100f makes the
                // division float, so 2 gives 0.02 rather than 0. With UpgradeNum 3, the factor is
                // 0.01 + 0.02 = 0.03, and an accuracy of 51 gains Ceil(1.53) = 2 and becomes 53.
                LobbyInventory.MP5Shop.Accuracy += Mathf.Ceil(LobbyInventory.MP5Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f)); 
            }
            else if (LobbyInventory.MP5Shop.Level == 3)
            {
                LobbyInventory.MP5Shop.MaxAmmo += 2;
                LobbyInventory.MP5Shop.TotalAmmoConst += 6;
                LobbyInventory.MP5Shop.Level++;
                LobbyInventory.MP5Shop.Damage += Mathf.Ceil(LobbyInventory.MP5Shop.Damage * 0.025f);
                LobbyInventory.MP5Shop.FireRate -= LobbyInventory.MP5Shop.FireRate * 0.02f;
                // The factor depends on the request, not the step. A level-3 MP5 asked for level 6
                // uses 0.01 + 5 / 100 = 0.06 here, while a request for level 4 would use 0.04, so
                // skipping ahead gives a larger accuracy gain for the same single step.
                LobbyInventory.MP5Shop.Accuracy += Mathf.Ceil(LobbyInventory.MP5Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.MP5Shop.Level == 4)
            {
                LobbyInventory.MP5Shop.MaxAmmo += 2;
                LobbyInventory.MP5Shop.TotalAmmoConst += 6;
                LobbyInventory.MP5Shop.Level++;
                LobbyInventory.MP5Shop.Damage += Mathf.Ceil(LobbyInventory.MP5Shop.Damage * 0.025f);
                LobbyInventory.MP5Shop.FireRate -= LobbyInventory.MP5Shop.FireRate * 0.02f;
                LobbyInventory.MP5Shop.Accuracy += Mathf.Ceil(LobbyInventory.MP5Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.MP5Shop.Level == 5)
            {
                LobbyInventory.MP5Shop.MaxAmmo += 2;
                LobbyInventory.MP5Shop.TotalAmmoConst += 6;
                // This is the last MP5 branch, so afterwards Level is 6 and later calls for this
                // weapon change no stats. AddAllAmmo and the log at the end of the method still
                // run.
                LobbyInventory.MP5Shop.Level++;
                LobbyInventory.MP5Shop.Damage += Mathf.Ceil(LobbyInventory.MP5Shop.Damage * 0.025f);
                LobbyInventory.MP5Shop.FireRate -= LobbyInventory.MP5Shop.FireRate * 0.02f;
                LobbyInventory.MP5Shop.Accuracy += Mathf.Ceil(LobbyInventory.MP5Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
        }
        else if (Item == ShopItem.AK47 && UpgradeNum > LobbyInventory.AK47Shop.Level)
        {
            // AK47 uses the same amounts as MP5: +2 MaxAmmo and +6 TotalAmmoConst per step, 2.5%
            // damage rounded up, a 2% fire-rate cut and the accuracy gain based on UpgradeNum.
            if (LobbyInventory.AK47Shop.Level == 0)
                LobbyInventory.AK47Shop.Level = 1;
            else if (LobbyInventory.AK47Shop.Level == 1)
            {
                LobbyInventory.AK47Shop.MaxAmmo += 2;
                LobbyInventory.AK47Shop.TotalAmmoConst += 6;
                LobbyInventory.AK47Shop.Level++;
                // A damage of 0 stays 0, because Ceil(0) adds nothing; the gain of at least 1
                // applies only to positive values.
                LobbyInventory.AK47Shop.Damage += Mathf.Ceil(LobbyInventory.AK47Shop.Damage * 0.025f);
                LobbyInventory.AK47Shop.FireRate -= LobbyInventory.AK47Shop.FireRate * 0.02f;
                // As with damage, an accuracy of 0 stays 0 at every step, since the bonus is a
                // fraction of the current value.
                LobbyInventory.AK47Shop.Accuracy += Mathf.Ceil(LobbyInventory.AK47Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if(LobbyInventory.AK47Shop.Level == 2)
            {
                LobbyInventory.AK47Shop.MaxAmmo += 2;
                LobbyInventory.AK47Shop.TotalAmmoConst += 6;
                LobbyInventory.AK47Shop.Level++;
                LobbyInventory.AK47Shop.Damage += Mathf.Ceil(LobbyInventory.AK47Shop.Damage * 0.025f);
                LobbyInventory.AK47Shop.FireRate -= LobbyInventory.AK47Shop.FireRate * 0.02f;
                LobbyInventory.AK47Shop.Accuracy += Mathf.Ceil(LobbyInventory.AK47Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.AK47Shop.Level == 3)
            {
                LobbyInventory.AK47Shop.MaxAmmo += 2;
                LobbyInventory.AK47Shop.TotalAmmoConst += 6;
                LobbyInventory.AK47Shop.Level++;
                LobbyInventory.AK47Shop.Damage += Mathf.Ceil(LobbyInventory.AK47Shop.Damage * 0.025f);
                LobbyInventory.AK47Shop.FireRate -= LobbyInventory.AK47Shop.FireRate * 0.02f;
                LobbyInventory.AK47Shop.Accuracy += Mathf.Ceil(LobbyInventory.AK47Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.AK47Shop.Level == 4)
            {
                LobbyInventory.AK47Shop.MaxAmmo += 2;
                LobbyInventory.AK47Shop.TotalAmmoConst += 6;
                LobbyInventory.AK47Shop.Level++;
                LobbyInventory.AK47Shop.Damage += Mathf.Ceil(LobbyInventory.AK47Shop.Damage * 0.025f);
                LobbyInventory.AK47Shop.FireRate -= LobbyInventory.AK47Shop.FireRate * 0.02f;
                LobbyInventory.AK47Shop.Accuracy += Mathf.Ceil(LobbyInventory.AK47Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.AK47Shop.Level == 5)
            {
                LobbyInventory.AK47Shop.MaxAmmo += 2;
                LobbyInventory.AK47Shop.TotalAmmoConst += 6;
                LobbyInventory.AK47Shop.Level++;
                LobbyInventory.AK47Shop.Damage += Mathf.Ceil(LobbyInventory.AK47Shop.Damage * 0.025f);
                LobbyInventory.AK47Shop.FireRate -= LobbyInventory.AK47Shop.FireRate * 0.02f;
                LobbyInventory.AK47Shop.Accuracy += Mathf.Ceil(LobbyInventory.AK47Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
        }
        else if (Item == ShopItem.M14 && UpgradeNum > LobbyInventory.M14Shop.Level)
        {
            // M14 repeats the MP5 table exactly, so all three of these rifles end level 6 with 10
            // more MaxAmmo and 30 more TotalAmmoConst than at level 1.
            if (LobbyInventory.M14Shop.Level == 0)
                LobbyInventory.M14Shop.Level = 1;
            else if (LobbyInventory.M14Shop.Level == 1)
            {
                LobbyInventory.M14Shop.MaxAmmo += 2;
                LobbyInventory.M14Shop.TotalAmmoConst += 6;
                LobbyInventory.M14Shop.Level++;
                LobbyInventory.M14Shop.Damage += Mathf.Ceil(LobbyInventory.M14Shop.Damage * 0.025f);
                LobbyInventory.M14Shop.FireRate -= LobbyInventory.M14Shop.FireRate * 0.02f;
                LobbyInventory.M14Shop.Accuracy += Mathf.Ceil(LobbyInventory.M14Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.M14Shop.Level == 2)
            {
                LobbyInventory.M14Shop.MaxAmmo += 2;
                LobbyInventory.M14Shop.TotalAmmoConst += 6;
                LobbyInventory.M14Shop.Level++;
                LobbyInventory.M14Shop.Damage += Mathf.Ceil(LobbyInventory.M14Shop.Damage * 0.025f);
                LobbyInventory.M14Shop.FireRate -= LobbyInventory.M14Shop.FireRate * 0.02f;
                LobbyInventory.M14Shop.Accuracy += Mathf.Ceil(LobbyInventory.M14Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.M14Shop.Level == 3)
            {
                LobbyInventory.M14Shop.MaxAmmo += 2;
                LobbyInventory.M14Shop.TotalAmmoConst += 6;
                LobbyInventory.M14Shop.Level++;
                LobbyInventory.M14Shop.Damage += Mathf.Ceil(LobbyInventory.M14Shop.Damage * 0.025f);
                LobbyInventory.M14Shop.FireRate -= LobbyInventory.M14Shop.FireRate * 0.02f;
                LobbyInventory.M14Shop.Accuracy += Mathf.Ceil(LobbyInventory.M14Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.M14Shop.Level == 4)
            {
                LobbyInventory.M14Shop.MaxAmmo += 2;
                LobbyInventory.M14Shop.TotalAmmoConst += 6;
                LobbyInventory.M14Shop.Level++;
                LobbyInventory.M14Shop.Damage += Mathf.Ceil(LobbyInventory.M14Shop.Damage * 0.025f);
                LobbyInventory.M14Shop.FireRate -= LobbyInventory.M14Shop.FireRate * 0.02f;
                LobbyInventory.M14Shop.Accuracy += Mathf.Ceil(LobbyInventory.M14Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.M14Shop.Level == 5)
            {
                LobbyInventory.M14Shop.MaxAmmo += 2;
                LobbyInventory.M14Shop.TotalAmmoConst += 6;
                LobbyInventory.M14Shop.Level++;
                LobbyInventory.M14Shop.Damage += Mathf.Ceil(LobbyInventory.M14Shop.Damage * 0.025f);
                LobbyInventory.M14Shop.FireRate -= LobbyInventory.M14Shop.FireRate * 0.02f;
                LobbyInventory.M14Shop.Accuracy += Mathf.Ceil(LobbyInventory.M14Shop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
        }
        else if (Item == ShopItem.UZI && UpgradeNum > LobbyInventory.UZIShop.Level)
        {
            if (LobbyInventory.UZIShop.Level == 0)
                LobbyInventory.UZIShop.Level = 1;
            else if (LobbyInventory.UZIShop.Level == 1)
            {
                LobbyInventory.UZIShop.MaxAmmo += 2;
                // UZI differs from MP5 only in reserve ammo. Each step adds 8 to TotalAmmoConst,
                // so levels 1 to 6 add 40 in total, while MaxAmmo still rises by 10.
                LobbyInventory.UZIShop.TotalAmmoConst += 8;
                LobbyInventory.UZIShop.Level++;
                LobbyInventory.UZIShop.Damage += Mathf.Ceil(LobbyInventory.UZIShop.Damage * 0.025f);
                LobbyInventory.UZIShop.FireRate -= LobbyInventory.UZIShop.FireRate * 0.02f;
                LobbyInventory.UZIShop.Accuracy += Mathf.Ceil(LobbyInventory.UZIShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.UZIShop.Level == 2)
            {
                LobbyInventory.UZIShop.MaxAmmo += 2;
                LobbyInventory.UZIShop.TotalAmmoConst += 8;
                LobbyInventory.UZIShop.Level++;
                LobbyInventory.UZIShop.Damage += Mathf.Ceil(LobbyInventory.UZIShop.Damage * 0.025f);
                LobbyInventory.UZIShop.FireRate -= LobbyInventory.UZIShop.FireRate * 0.02f;
                LobbyInventory.UZIShop.Accuracy += Mathf.Ceil(LobbyInventory.UZIShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.UZIShop.Level == 3)
            {
                LobbyInventory.UZIShop.MaxAmmo += 2;
                LobbyInventory.UZIShop.TotalAmmoConst += 8;
                LobbyInventory.UZIShop.Level++;
                LobbyInventory.UZIShop.Damage += Mathf.Ceil(LobbyInventory.UZIShop.Damage * 0.025f);
                LobbyInventory.UZIShop.FireRate -= LobbyInventory.UZIShop.FireRate * 0.02f;
                LobbyInventory.UZIShop.Accuracy += Mathf.Ceil(LobbyInventory.UZIShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.UZIShop.Level == 4)
            {
                LobbyInventory.UZIShop.MaxAmmo += 2;
                LobbyInventory.UZIShop.TotalAmmoConst += 8;
                LobbyInventory.UZIShop.Level++;
                LobbyInventory.UZIShop.Damage += Mathf.Ceil(LobbyInventory.UZIShop.Damage * 0.025f);
                LobbyInventory.UZIShop.FireRate -= LobbyInventory.UZIShop.FireRate * 0.02f;
                LobbyInventory.UZIShop.Accuracy += Mathf.Ceil(LobbyInventory.UZIShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.UZIShop.Level == 5)
            {
                LobbyInventory.UZIShop.MaxAmmo += 2;
                LobbyInventory.UZIShop.TotalAmmoConst += 8;
                LobbyInventory.UZIShop.Level++;
                LobbyInventory.UZIShop.Damage += Mathf.Ceil(LobbyInventory.UZIShop.Damage * 0.025f);
                LobbyInventory.UZIShop.FireRate -= LobbyInventory.UZIShop.FireRate * 0.02f;
                LobbyInventory.UZIShop.Accuracy += Mathf.Ceil(LobbyInventory.UZIShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
        }
        else if (Item == ShopItem.Sniper && UpgradeNum > LobbyInventory.SniperShop.Level)
        {
            if (LobbyInventory.SniperShop.Level == 0)
                LobbyInventory.SniperShop.Level = 1;
            else if (LobbyInventory.SniperShop.Level == 1)
            {
                // For the sniper, MaxAmmo rises by 1 per step. TotalAmmoConst follows an uneven
                // table of +6, +8, +2, +2, +2 for the steps to levels 2 to 6, adding 5 and 20 in
                // total.
                LobbyInventory.SniperShop.MaxAmmo += 1;
                LobbyInventory.SniperShop.TotalAmmoConst += 6;
                LobbyInventory.SniperShop.Level++;
                // Sniper damage grows at half the usual rate, 1.25%, still rounded up. For
                // example, 100 gives Ceil(1.25) = 2 and becomes 102, and any positive damage up to
                // 80 gains exactly 1.
                LobbyInventory.SniperShop.Damage += Mathf.Ceil(LobbyInventory.SniperShop.Damage * 0.0125f);
                LobbyInventory.SniperShop.FireRate -= LobbyInventory.SniperShop.FireRate * 0.02f;
                LobbyInventory.SniperShop.Accuracy += Mathf.Ceil(LobbyInventory.SniperShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.SniperShop.Level == 2)
            {
                LobbyInventory.SniperShop.MaxAmmo += 1;
                // The step to level 3 gives the sniper's largest reserve increase, 8. The three
                // steps after it add only 2 each.
                LobbyInventory.SniperShop.TotalAmmoConst += 8;
                LobbyInventory.SniperShop.Level++;
                LobbyInventory.SniperShop.Damage += Mathf.Ceil(LobbyInventory.SniperShop.Damage * 0.0125f);
                LobbyInventory.SniperShop.FireRate -= LobbyInventory.SniperShop.FireRate * 0.02f;
                LobbyInventory.SniperShop.Accuracy += Mathf.Ceil(LobbyInventory.SniperShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.SniperShop.Level == 3)
            {
                LobbyInventory.SniperShop.MaxAmmo += 1;
                LobbyInventory.SniperShop.TotalAmmoConst += 2;
                LobbyInventory.SniperShop.Level++;
                LobbyInventory.SniperShop.Damage += Mathf.Ceil(LobbyInventory.SniperShop.Damage * 0.0125f);
                LobbyInventory.SniperShop.FireRate -= LobbyInventory.SniperShop.FireRate * 0.02f;
                LobbyInventory.SniperShop.Accuracy += Mathf.Ceil(LobbyInventory.SniperShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.SniperShop.Level == 4)
            {
                LobbyInventory.SniperShop.MaxAmmo += 1;
                LobbyInventory.SniperShop.TotalAmmoConst += 2;
                LobbyInventory.SniperShop.Level++;
                LobbyInventory.SniperShop.Damage += Mathf.Ceil(LobbyInventory.SniperShop.Damage * 0.0125f);
                LobbyInventory.SniperShop.FireRate -= LobbyInventory.SniperShop.FireRate * 0.02f;
                LobbyInventory.SniperShop.Accuracy += Mathf.Ceil(LobbyInventory.SniperShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.SniperShop.Level == 5)
            {
                LobbyInventory.SniperShop.MaxAmmo += 1;
                LobbyInventory.SniperShop.TotalAmmoConst += 2;
                LobbyInventory.SniperShop.Level++;
                LobbyInventory.SniperShop.Damage += Mathf.Ceil(LobbyInventory.SniperShop.Damage * 0.0125f);
                LobbyInventory.SniperShop.FireRate -= LobbyInventory.SniperShop.FireRate * 0.02f;
                LobbyInventory.SniperShop.Accuracy += Mathf.Ceil(LobbyInventory.SniperShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
        }
        else if (Item == ShopItem.Shotgun && UpgradeNum > LobbyInventory.ShotgunShop.Level)
        {
            // The shotgun has irregular ammo steps. For levels 2 to 6, MaxAmmo rises by +1, 0, +1,
            // 0, 0 and TotalAmmoConst by +4, 0, 0, +4, +6, adding 2 and 14 in total.
            if (LobbyInventory.ShotgunShop.Level == 0)
                LobbyInventory.ShotgunShop.Level = 1;
            else if (LobbyInventory.ShotgunShop.Level == 1)
            {
                LobbyInventory.ShotgunShop.MaxAmmo += 1;
                LobbyInventory.ShotgunShop.TotalAmmoConst += 4;
                LobbyInventory.ShotgunShop.Level++;
                LobbyInventory.ShotgunShop.Damage += Mathf.Ceil(LobbyInventory.ShotgunShop.Damage * 0.025f);
                LobbyInventory.ShotgunShop.FireRate -= LobbyInventory.ShotgunShop.FireRate * 0.02f;
                LobbyInventory.ShotgunShop.Accuracy += Mathf.Ceil(LobbyInventory.ShotgunShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.ShotgunShop.Level == 2)
            {
                // Both ammo fields are assigned their own values, so this step leaves them
                // unchanged. Only Level, Damage, FireRate and Accuracy move.
                LobbyInventory.ShotgunShop.MaxAmmo = LobbyInventory.ShotgunShop.MaxAmmo;
                LobbyInventory.ShotgunShop.TotalAmmoConst = LobbyInventory.ShotgunShop.TotalAmmoConst;
                LobbyInventory.ShotgunShop.Level++;
                LobbyInventory.ShotgunShop.Damage += Mathf.Ceil(LobbyInventory.ShotgunShop.Damage * 0.025f);
                LobbyInventory.ShotgunShop.FireRate -= LobbyInventory.ShotgunShop.FireRate * 0.02f;
                LobbyInventory.ShotgunShop.Accuracy += Mathf.Ceil(LobbyInventory.ShotgunShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.ShotgunShop.Level == 3)
            {
                LobbyInventory.ShotgunShop.MaxAmmo += 1;
                // Here only MaxAmmo grows; TotalAmmoConst keeps its value.
                LobbyInventory.ShotgunShop.TotalAmmoConst = LobbyInventory.ShotgunShop.TotalAmmoConst;
                LobbyInventory.ShotgunShop.Level++;
                LobbyInventory.ShotgunShop.Damage += Mathf.Ceil(LobbyInventory.ShotgunShop.Damage * 0.025f);
                LobbyInventory.ShotgunShop.FireRate -= LobbyInventory.ShotgunShop.FireRate * 0.02f;
                LobbyInventory.ShotgunShop.Accuracy += Mathf.Ceil(LobbyInventory.ShotgunShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.ShotgunShop.Level == 4)
            {
                // For the last two shotgun steps MaxAmmo keeps its value, and only reserve ammo
                // grows, by 4 here and 6 in the next branch.
                LobbyInventory.ShotgunShop.MaxAmmo = LobbyInventory.ShotgunShop.MaxAmmo;
                LobbyInventory.ShotgunShop.TotalAmmoConst += 4;
                LobbyInventory.ShotgunShop.Level++;
                LobbyInventory.ShotgunShop.Damage += Mathf.Ceil(LobbyInventory.ShotgunShop.Damage * 0.025f);
                LobbyInventory.ShotgunShop.FireRate -= LobbyInventory.ShotgunShop.FireRate * 0.02f;
                LobbyInventory.ShotgunShop.Accuracy += Mathf.Ceil(LobbyInventory.ShotgunShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.ShotgunShop.Level == 5)
            {
                LobbyInventory.ShotgunShop.MaxAmmo = LobbyInventory.ShotgunShop.MaxAmmo;
                LobbyInventory.ShotgunShop.TotalAmmoConst += 6;
                LobbyInventory.ShotgunShop.Level++;
                LobbyInventory.ShotgunShop.Damage += Mathf.Ceil(LobbyInventory.ShotgunShop.Damage * 0.025f);
                LobbyInventory.ShotgunShop.FireRate -= LobbyInventory.ShotgunShop.FireRate * 0.02f;
                LobbyInventory.ShotgunShop.Accuracy += Mathf.Ceil(LobbyInventory.ShotgunShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
        }
        else if (Item == ShopItem.ShotgunBloky && UpgradeNum > LobbyInventory.ShotgunBlokyShop.Level)
        {
            // ShotgunBloky is more even: each step to levels 2 to 5 adds 1 to MaxAmmo and 4 to
            // TotalAmmoConst. The last step adds 0 and 8, so the totals are 4 and 24.
            if (LobbyInventory.ShotgunBlokyShop.Level == 0)
                LobbyInventory.ShotgunBlokyShop.Level = 1;
            else if (LobbyInventory.ShotgunBlokyShop.Level == 1)
            {
                LobbyInventory.ShotgunBlokyShop.MaxAmmo += 1;
                LobbyInventory.ShotgunBlokyShop.TotalAmmoConst += 4;
                LobbyInventory.ShotgunBlokyShop.Level++;
                LobbyInventory.ShotgunBlokyShop.Damage += Mathf.Ceil(LobbyInventory.ShotgunBlokyShop.Damage * 0.025f);
                LobbyInventory.ShotgunBlokyShop.FireRate -= LobbyInventory.ShotgunBlokyShop.FireRate * 0.02f;
                LobbyInventory.ShotgunBlokyShop.Accuracy += Mathf.Ceil(LobbyInventory.ShotgunBlokyShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.ShotgunBlokyShop.Level == 2)
            {
                LobbyInventory.ShotgunBlokyShop.MaxAmmo += 1;
                LobbyInventory.ShotgunBlokyShop.TotalAmmoConst += 4;
                LobbyInventory.ShotgunBlokyShop.Level++;
                LobbyInventory.ShotgunBlokyShop.Damage += Mathf.Ceil(LobbyInventory.ShotgunBlokyShop.Damage * 0.025f);
                LobbyInventory.ShotgunBlokyShop.FireRate -= LobbyInventory.ShotgunBlokyShop.FireRate * 0.02f;
                LobbyInventory.ShotgunBlokyShop.Accuracy += Mathf.Ceil(LobbyInventory.ShotgunBlokyShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.ShotgunBlokyShop.Level == 3)
            {
                LobbyInventory.ShotgunBlokyShop.MaxAmmo += 1;
                LobbyInventory.ShotgunBlokyShop.TotalAmmoConst += 4;
                LobbyInventory.ShotgunBlokyShop.Level++;
                LobbyInventory.ShotgunBlokyShop.Damage += Mathf.Ceil(LobbyInventory.ShotgunBlokyShop.Damage * 0.025f);
                LobbyInventory.ShotgunBlokyShop.FireRate -= LobbyInventory.ShotgunBlokyShop.FireRate * 0.02f;
                LobbyInventory.ShotgunBlokyShop.Accuracy += Mathf.Ceil(LobbyInventory.ShotgunBlokyShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.ShotgunBlokyShop.Level == 4)
            {
                LobbyInventory.ShotgunBlokyShop.MaxAmmo += 1;
                LobbyInventory.ShotgunBlokyShop.TotalAmmoConst += 4;
                LobbyInventory.ShotgunBlokyShop.Level++;
                LobbyInventory.ShotgunBlokyShop.Damage += Mathf.Ceil(LobbyInventory.ShotgunBlokyShop.Damage * 0.025f);
                LobbyInventory.ShotgunBlokyShop.FireRate -= LobbyInventory.ShotgunBlokyShop.FireRate * 0.02f;
                LobbyInventory.ShotgunBlokyShop.Accuracy += Mathf.Ceil(LobbyInventory.ShotgunBlokyShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.ShotgunBlokyShop.Level == 5)
            {
                // At the final ShotgunBloky step MaxAmmo keeps its value, and TotalAmmoConst gets
                // its largest increase, 8.
                LobbyInventory.ShotgunBlokyShop.MaxAmmo = LobbyInventory.ShotgunBlokyShop.MaxAmmo;
                LobbyInventory.ShotgunBlokyShop.TotalAmmoConst += 8;
                LobbyInventory.ShotgunBlokyShop.Level++;
                LobbyInventory.ShotgunBlokyShop.Damage += Mathf.Ceil(LobbyInventory.ShotgunBlokyShop.Damage * 0.025f);
                LobbyInventory.ShotgunBlokyShop.FireRate -= LobbyInventory.ShotgunBlokyShop.FireRate * 0.02f;
                LobbyInventory.ShotgunBlokyShop.Accuracy += Mathf.Ceil(LobbyInventory.ShotgunBlokyShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
        }
        else if (Item == ShopItem.DesertEagle && UpgradeNum > LobbyInventory.DesertEagleShop.Level)
        {
            // DesertEagle uses the 1.25% damage rate, like the sniper. For levels 2 to 6, MaxAmmo
            // changes by 0, +1, +1, 0, 0 and TotalAmmoConst by +5, +7, +2, +14, +7, adding 2 and
            // 35 in total.
            if (LobbyInventory.DesertEagleShop.Level == 0)
                LobbyInventory.DesertEagleShop.Level = 1;
            else if (LobbyInventory.DesertEagleShop.Level == 1)
            {
                // The first DesertEagle step leaves MaxAmmo as it was and grows only reserve ammo.
                LobbyInventory.DesertEagleShop.MaxAmmo = LobbyInventory.DesertEagleShop.MaxAmmo;
                LobbyInventory.DesertEagleShop.TotalAmmoConst += 5;
                LobbyInventory.DesertEagleShop.Level++;
                LobbyInventory.DesertEagleShop.Damage += Mathf.Ceil(LobbyInventory.DesertEagleShop.Damage * 0.0125f);
                LobbyInventory.DesertEagleShop.FireRate -= LobbyInventory.DesertEagleShop.FireRate * 0.02f;
                LobbyInventory.DesertEagleShop.Accuracy += Mathf.Ceil(LobbyInventory.DesertEagleShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.DesertEagleShop.Level == 2)
            {
                LobbyInventory.DesertEagleShop.MaxAmmo += 1;
                LobbyInventory.DesertEagleShop.TotalAmmoConst += 7;
                LobbyInventory.DesertEagleShop.Level++;
                LobbyInventory.DesertEagleShop.Damage += Mathf.Ceil(LobbyInventory.DesertEagleShop.Damage * 0.0125f);
                LobbyInventory.DesertEagleShop.FireRate -= LobbyInventory.DesertEagleShop.FireRate * 0.02f;
                LobbyInventory.DesertEagleShop.Accuracy += Mathf.Ceil(LobbyInventory.DesertEagleShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.DesertEagleShop.Level == 3)
            {
                LobbyInventory.DesertEagleShop.MaxAmmo += 1;
                LobbyInventory.DesertEagleShop.TotalAmmoConst += 2;
                LobbyInventory.DesertEagleShop.Level++;
                LobbyInventory.DesertEagleShop.Damage += Mathf.Ceil(LobbyInventory.DesertEagleShop.Damage * 0.0125f);
                LobbyInventory.DesertEagleShop.FireRate -= LobbyInventory.DesertEagleShop.FireRate * 0.02f;
                LobbyInventory.DesertEagleShop.Accuracy += Mathf.Ceil(LobbyInventory.DesertEagleShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.DesertEagleShop.Level == 4)
            {
                LobbyInventory.DesertEagleShop.MaxAmmo = LobbyInventory.DesertEagleShop.MaxAmmo;
                // The step to level 5 gives the largest reserve increase of any branch in this
                // method, 14, with MaxAmmo unchanged.
                LobbyInventory.DesertEagleShop.TotalAmmoConst += 14;
                LobbyInventory.DesertEagleShop.Level++;
                LobbyInventory.DesertEagleShop.Damage += Mathf.Ceil(LobbyInventory.DesertEagleShop.Damage * 0.0125f);
                LobbyInventory.DesertEagleShop.FireRate -= LobbyInventory.DesertEagleShop.FireRate * 0.02f;
                LobbyInventory.DesertEagleShop.Accuracy += Mathf.Ceil(LobbyInventory.DesertEagleShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
            else if (LobbyInventory.DesertEagleShop.Level == 5)
            {
                LobbyInventory.DesertEagleShop.MaxAmmo = LobbyInventory.DesertEagleShop.MaxAmmo;
                LobbyInventory.DesertEagleShop.TotalAmmoConst += 7;
                LobbyInventory.DesertEagleShop.Level++;
                LobbyInventory.DesertEagleShop.Damage += Mathf.Ceil(LobbyInventory.DesertEagleShop.Damage * 0.0125f);
                LobbyInventory.DesertEagleShop.FireRate -= LobbyInventory.DesertEagleShop.FireRate * 0.02f;
                LobbyInventory.DesertEagleShop.Accuracy += Mathf.Ceil(LobbyInventory.DesertEagleShop.Accuracy * (0.01f + (UpgradeNum - 1) / 100f));
            }
        }

        // AddAllAmmo runs after the item chain on every call, including calls where no branch
        // matched and no stat changed, such as a request at or below the current level. Because it
        // follows the stat changes, any values it reads from these records already include this
        // step.
        LobbyInventory.AddAllAmmo();

        // The log prints the requested UpgradeNum, not the record's resulting Level. It can
        // therefore show a level that was not reached, such as "MP5 Lev: 4" after a step from
        // level 1 to 2, or a request that changed nothing.
        Debug.Log(Item + " Lev: " + UpgradeNum);
    }
}
