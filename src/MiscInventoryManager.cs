/*
 * Handles two resource-spending menus: weapon crafting and home base upgrades.
 * InitializeMiscInventory caches the survival, inventory, environment and home base managers and
 * collects each crafting panel's button and check mark. It must run before the other methods,
 * since they all use those references. CraftWeapon checks a fixed recipe of backpack resource
 * counts for a weapon ID, unlocks the weapon through Craft and then deducts the cost, and Craft
 * refreshes the crafting buttons from the backpack's weapon unlock flags. EnableUpgradeButtons
 * enables upgrades whose resource and unlocked-level requirements are met and marks upgrades
 * already done, and UpgradeHomeBase applies one upgrade, deducts its cost and refreshes those
 * buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiscInventoryManager : MonoBehaviour
{
    /// <summary>
    /// These references are cached by InitializeMiscInventory and stay null until it runs.
    /// </summary>
    private SurvivalStatusManager SSM;
    private InventoryManager IM;
    private EnvironmentManager EM;
    private HomebaseManager HBM;

    /// <summary>
    /// Each upgrade level pairs a button with a check mark that is shown once that level is done.
    /// </summary>
    [Header("HB Lvl_1")]
    public GameObject UpgradeLvl_1;
    public GameObject UpgradeLvl_1_Check;
    [Header("HB Lvl_2")]
    public GameObject UpgradeLvl_2;
    public GameObject UpgradeLvl_2_Check;
    [Header("HB Lvl_3")]
    public GameObject UpgradeLvl_3;
    public GameObject UpgradeLvl_3_Check;
    [Header("HB Lvl_4")]
    public GameObject UpgradeLvl_4;
    public GameObject UpgradeLvl_4_Check;

    [Header("Weapon Crafting")]
    public List<GameObject> CraftingWeaponPanels;
    public List<Button> CraftingWeaponButtons;
    public List<GameObject> CraftingWeaponChecks;

    public void InitializeMiscInventory()
    {
        SSM = SurvivalStatusManager.UniversalInstance;
        IM = SurvivalStatusManager.UniversalInstance.IM;
        EM = EnvironmentManager.UniversalEnvironment;
        HBM = EM.HBM;
        for (int i = 0; i < CraftingWeaponPanels.Count; i++)
        {
            // Each panel needs children named WButton, carrying a Button, and UpgradeCheck. Items
            // are appended, so the list order follows the panel order.
            CraftingWeaponButtons.Add(CraftingWeaponPanels[i].transform.Find("WButton").GetComponent<Button>());
            CraftingWeaponChecks.Add(CraftingWeaponPanels[i].transform.Find("UpgradeCheck").gameObject);
        }

        InitializeWeaponCraftingButtons();
    }

    public void InitializeWeaponCraftingButtons()
    {
        for (int i = 0; i < CraftingWeaponPanels.Count; i++)
        {
            // Panel i maps to backpack weapon i + 1, so the first panel is weapon 1 and the weapon
            // list needs one more entry than there are panels. An unlocked weapon gets a disabled
            // button and a visible check mark.
            if (!SSM.IM.backPackItems.BPI_Weapons[i + 1].W_isUnlocked)
            {
                CraftingWeaponButtons[i].interactable = true;
            }
            else
            {
                CraftingWeaponButtons[i].interactable = false;
                CraftingWeaponChecks[i].SetActive(true);
            }
        }
    }

    public void CraftWeapon(int _ID)
    {
        // Each branch is a recipe of backpack resource indexes and counts; for example, ID 1 needs
        // at least 6 of resource 0 and 4 of resource 1. Craft runs before the deduction. An ID
        // outside 1 to 12, or too few resources, does nothing.
        if (_ID == 1)
        {
            if (IM.backPackResources[0].ResouceQuantity >= 6 && IM.backPackResources[1].ResouceQuantity >= 4)
            {
                Craft(_ID);
                IM.DecreaseResourceAmount(0, 6);
                IM.DecreaseResourceAmount(1, 4);
            }
        }
        else if (_ID == 2)
        {
            if (IM.backPackResources[0].ResouceQuantity >= 5 && IM.backPackResources[1].ResouceQuantity >= 2 && IM.backPackResources[2].ResouceQuantity >= 2)
            {
                Craft(_ID);
                IM.DecreaseResourceAmount(0, 5);
                IM.DecreaseResourceAmount(1, 2);
                IM.DecreaseResourceAmount(2, 2);
            }
        }
        else if (_ID == 3)
        {
            if (IM.backPackResources[0].ResouceQuantity >= 8 && IM.backPackResources[1].ResouceQuantity >= 1 && IM.backPackResources[2].ResouceQuantity >= 5)
            {
                Craft(_ID);
                IM.DecreaseResourceAmount(0, 8);
                IM.DecreaseResourceAmount(1, 1);
                IM.DecreaseResourceAmount(2, 5);
            }
        }
        else if (_ID == 4)
        {
            if (IM.backPackResources[0].ResouceQuantity >= 8 && IM.backPackResources[5].ResouceQuantity >= 1 && IM.backPackResources[6].ResouceQuantity >= 1)
            {
                Craft(_ID);
                IM.DecreaseResourceAmount(0, 8);
                IM.DecreaseResourceAmount(5, 1);
                IM.DecreaseResourceAmount(6, 1);
            }
        }
        else if (_ID == 5)
        {
            if (IM.backPackResources[2].ResouceQuantity >= 4 && IM.backPackResources[4].ResouceQuantity >= 1 && IM.backPackResources[8].ResouceQuantity >= 3)
            {
                Craft(_ID);
                IM.DecreaseResourceAmount(2, 4);
                IM.DecreaseResourceAmount(4, 1);
                IM.DecreaseResourceAmount(8, 3);
            }
        }
        else if (_ID == 6)
        {
            if (IM.backPackResources[1].ResouceQuantity >= 4 && IM.backPackResources[2].ResouceQuantity >= 8 && IM.backPackResources[4].ResouceQuantity >= 2)
            {
                Craft(_ID);
                IM.DecreaseResourceAmount(1, 4);
                IM.DecreaseResourceAmount(2, 8);
                IM.DecreaseResourceAmount(4, 2);
            }
        }
        else if (_ID == 7)
        {
            if (IM.backPackResources[1].ResouceQuantity >= 5 && IM.backPackResources[2].ResouceQuantity >= 15 && IM.backPackResources[4].ResouceQuantity >= 3)
            {
                Craft(_ID);
                IM.DecreaseResourceAmount(1, 5);
                IM.DecreaseResourceAmount(2, 15);
                IM.DecreaseResourceAmount(4, 3);
            }
        }
        else if (_ID == 8)
        {
            if (IM.backPackResources[2].ResouceQuantity >= 3 && IM.backPackResources[4].ResouceQuantity >= 6 && IM.backPackResources[8].ResouceQuantity >= 4)
            {
                Craft(_ID);
                IM.DecreaseResourceAmount(2, 3);
                IM.DecreaseResourceAmount(4, 6);
                IM.DecreaseResourceAmount(8, 4);
            }
        }
        else if (_ID == 9)
        {
            if (IM.backPackResources[2].ResouceQuantity >= 5 && IM.backPackResources[4].ResouceQuantity >= 10 && IM.backPackResources[8].ResouceQuantity >= 6)
            {
                Craft(_ID);
                IM.DecreaseResourceAmount(2, 5);
                IM.DecreaseResourceAmount(4, 10);
                IM.DecreaseResourceAmount(8, 6);
            }
        }
        else if (_ID == 10)
        {
            if (IM.backPackResources[2].ResouceQuantity >= 2 && IM.backPackResources[4].ResouceQuantity >= 4)
            {
                Craft(_ID);
                IM.DecreaseResourceAmount(2, 2);
                IM.DecreaseResourceAmount(4, 4);
            }
        }
        else if (_ID == 11)
        {
            if (IM.backPackResources[2].ResouceQuantity >= 1 && IM.backPackResources[4].ResouceQuantity >= 5 && IM.backPackResources[6].ResouceQuantity >= 2)
            {
                Craft(_ID);
                IM.DecreaseResourceAmount(2, 1);
                IM.DecreaseResourceAmount(4, 5);
                IM.DecreaseResourceAmount(6, 2);
            }
        }
        else if (_ID == 12)
        {
            // This is the only four-resource recipe, and all four counts must be met.
            if (IM.backPackResources[1].ResouceQuantity >= 2 && IM.backPackResources[2].ResouceQuantity >= 1 && IM.backPackResources[4].ResouceQuantity >= 3 && IM.backPackResources[5].ResouceQuantity >= 1)
            {
                Craft(_ID);
                IM.DecreaseResourceAmount(1, 2);
                IM.DecreaseResourceAmount(2, 1);
                IM.DecreaseResourceAmount(4, 3);
                IM.DecreaseResourceAmount(5, 1);
            }
        }
    }

    void Craft(int _ID)
    {
        // The weapon object at index _ID is unlocked through whichever of the two components it
        // has, tried in this order. If it has neither, only the buttons are refreshed.
        if (SSM.CurrentGameManager.AllWeapons[_ID].GetComponent<PlayerAttackCheck>())
        {
            SSM.CurrentGameManager.AllWeapons[_ID].GetComponent<PlayerAttackCheck>().UnlockThisWeapon();
        }
        else if (SSM.CurrentGameManager.AllWeapons[_ID].GetComponent<PlayerWeaponScript>())
        {
            SSM.CurrentGameManager.AllWeapons[_ID].GetComponent<PlayerWeaponScript>().UnlockThisWeapon();
        }

        // Refreshing here greys out the weapon just crafted, provided that unlocking it updates
        // the backpack flag read by InitializeWeaponCraftingButtons.
        InitializeWeaponCraftingButtons();
    }
    #region HomeBaseUpgrade
    public void EnableUpgradeButtons()
    {
        // Saved count of upgrades already done; with the default of 0, no check marks appear.
        int _i = PlayerPrefs.GetInt("BaseUpgradeLevel", 0);

        // Level 1 needs only resources, while levels 2 to 4 also need at least 1, 2 and 3 unlocked
        // story levels. These thresholds match the costs deducted in UpgradeHomeBase, so change
        // both together.
        if (IM.backPackResources[0].ResouceQuantity >= 15 && IM.backPackResources[1].ResouceQuantity >= 10)
        {
            UpgradeLvl_1.GetComponent<Button>().interactable = true;
        }
        if (IM.backPackResources[0].ResouceQuantity >= 7 && IM.backPackResources[1].ResouceQuantity >= 7 && IM.backPackResources[2].ResouceQuantity >= 3 && IM.backPackResources[7].ResouceQuantity >= 5 && PlayerPrefs.GetInt("LevelsUnlocked", 0) >= 1)
        {
            UpgradeLvl_2.GetComponent<Button>().interactable = true;
        }
        if (IM.backPackResources[0].ResouceQuantity >= 3 && IM.backPackResources[1].ResouceQuantity >= 5 && IM.backPackResources[2].ResouceQuantity >= 6 && IM.backPackResources[7].ResouceQuantity >= 2 && PlayerPrefs.GetInt("LevelsUnlocked", 0) >= 2)
        {
            UpgradeLvl_3.GetComponent<Button>().interactable = true;
        }
        if (IM.backPackResources[0].ResouceQuantity >= 3 && IM.backPackResources[1].ResouceQuantity >= 5 && IM.backPackResources[7].ResouceQuantity >= 2 && PlayerPrefs.GetInt("LevelsUnlocked", 0) >= 3)
        {
            UpgradeLvl_4.GetComponent<Button>().interactable = true;
        }

        // Buttons are only switched on above. This pass then disables and checks every level up to
        // the saved count, so a saved 2 locks levels 1 and 2 even if resources suffice.
        if (_i >= 1)
        { UpgradeLvl_1_Check.SetActive(true); UpgradeLvl_1.GetComponent<Button>().interactable = false; }
        if (_i >= 2)
        { UpgradeLvl_2_Check.SetActive(true); UpgradeLvl_2.GetComponent<Button>().interactable = false; }
        if (_i >= 3)
        { UpgradeLvl_3_Check.SetActive(true); UpgradeLvl_3.GetComponent<Button>().interactable = false; }
        if (_i >= 4)
        { UpgradeLvl_4_Check.SetActive(true); UpgradeLvl_4.GetComponent<Button>().interactable = false; }

    }
    public void UpgradeHomeBase(int _ID)
    {
        // The home base manager applies the upgrade before the cost is taken. Resources are not
        // re-checked here; the method relies on the button having been enabled by
        // EnableUpgradeButtons.
        HBM.UpgradeHomeBase(_ID);

        if (_ID == 1)
        {
            IM.DecreaseResourceAmount(0, 15);
            IM.DecreaseResourceAmount(1, 10);
        }
        else if (_ID == 2)
        {
            IM.DecreaseResourceAmount(0, 7);
            IM.DecreaseResourceAmount(1, 7);
            IM.DecreaseResourceAmount(2, 3);
            IM.DecreaseResourceAmount(7, 5);
        }
        else if (_ID == 3)
        {
            IM.DecreaseResourceAmount(0, 3);
            IM.DecreaseResourceAmount(1, 5);
            IM.DecreaseResourceAmount(2, 6);
            IM.DecreaseResourceAmount(7, 2);
        }
        else if (_ID == 4)
        {
            IM.DecreaseResourceAmount(0, 3);
            IM.DecreaseResourceAmount(1, 5);
            IM.DecreaseResourceAmount(7, 2);
        }
        // Recomputing afterwards picks up any change to the saved BaseUpgradeLevel for the check
        // marks and re-evaluates the other buttons against the reduced resources.
        EnableUpgradeButtons();
    }
    #endregion
}
