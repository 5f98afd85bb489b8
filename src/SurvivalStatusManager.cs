/*
 * Serves as the persistent hub for the survival systems: the first instance survives scene loads
 * and calls IM.BuildInventory. Initialize links the subsystems to the scene's game manager,
 * creates the ammo and weapon panels, loads saved state, then initializes IGTM and MIM. Save and
 * Load pass a single XML file under the persistent data path through IM and PV.
 */
using System.IO;
using System.Xml;
using UnityEngine;

public class SurvivalStatusManager : MonoBehaviour
{
    public static SurvivalStatusManager UniversalInstance;

    public GameManager CurrentGameManager;
    public InventoryManager IM;
    public PlayerVitals PV;
    public MapManager MM;
    public InGameTimeManager IGTM;
    public MiscInventoryManager MIM;

    public GameObject HomeBaseUpgradePanel;
    public GameObject WeaponCraftingPanel;

    void Awake()
    {
        if (UniversalInstance)
        {
            Destroy(gameObject);
            return;
        }

        UniversalInstance = this;
        DontDestroyOnLoad(gameObject);
        IM.BuildInventory();
    }

    /// <summary>
    /// CurrentGameManager must be assigned before this call, because every link below reads it.
    /// </summary>
    public void Initialize()
    {
        IM.GM = CurrentGameManager;
        PV.GM = CurrentGameManager;
        PV.vCScript = CurrentGameManager.vCScript;
        IGTM.GM = CurrentGameManager;

        IM.Instantiate_bPI_Ammo();
        IM.Instantiate_bPI_Weapons();
        Load();

        IGTM.Initialize();
        MIM.InitializeMiscInventory();
        // Resetting timeScale to 1 ends any pause that was in effect.
        Time.timeScale = 1f;
    }

    public void SwitchMapState()
    {
        MM.MapUIPanel.SetActive(!MM.MapUIPanel.activeSelf);
    }

    public void SwitchInventoryState()
    {
        IM.BP_Inventory.SetActive(!IM.BP_Inventory.activeSelf);
    }

    public void OpenHomeBaseUpgradeState()
    {
        MIM.EnableUpgradeButtons();
        HomeBaseUpgradePanel.SetActive(true);
    }

    public void OpenWeaponCraftingPanel()
    {
        MIM.InitializeWeaponCraftingButtons();
        WeaponCraftingPanel.SetActive(true);
    }

    public void Save()
    {
        XmlDocument d = new XmlDocument();
        XmlElement root = d.CreateElement("SurvivalStatus");
        d.AppendChild(root);
        // IM and PV each write under the shared SurvivalStatus root, and Load hands that same root
        // element back to them in the same order.
        IM.Save(d, root);
        PV.Save(d, root);
        d.Save(Application.persistentDataPath + "/SurvivalStatus.xml");
    }

    void Load()
    {
        string path = Application.persistentDataPath + "/SurvivalStatus.xml";
        // If there is no save file, the subsystems keep their current state.
        if (!File.Exists(path))
        {
            return;
        }

        XmlDocument d = new XmlDocument();
        d.Load(path);
        IM.Load(d.DocumentElement);
        PV.Load(d.DocumentElement);
    }

    public void DestroySurvivalStatusManager()
    {
        UniversalInstance = null;
        Destroy(gameObject);
    }
}
