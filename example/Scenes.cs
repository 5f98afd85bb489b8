// The scenes, built in code as Unity would load them from scene files: 0 = the intro with the main
// menu, 1 = the home base, 2 to 8 = story levels (2 with cutscenes, 5 the sniper level). The
// persistent survival part is built on the first load only. Every root is built inactive, its
// fields set as the inspector would, then activated in the order built (Unity's start order).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Build is the scene builder that Host.Start registers. All helpers below record what they make
/// into the two shared lists, which Build empties at its end.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// When the loaded scene index equals this, UIController.isSniperLevel is set.
    /// </summary>
    public const int SniperLevel = 5;
    /// <summary>
    /// Every Root call appends here. Build activates them in this order and then clears the list.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Every MonoBehaviour added through Add lands here. Build fills its unset fields and then
    /// clears the list.
    /// </summary>
    static readonly List<MonoBehaviour> made = new List<MonoBehaviour>();

    /// <summary>
    /// BuildUI must run before BuildWorld. BuildWorld looks up, by name, objects BuildUI made
    /// ("HUD", "BuyButton", "BuyText", "ConversationText" and three control buttons) and reads
    /// ui.EnterCarDoor_UI. Renaming any of them breaks that lookup.
    /// </summary>
    public static void Build(int index)
    {
        if (!SurvivalStatusManager.UniversalInstance)
        {
            BuildPersistent();
        }
        UIController ui = Add<UIController>(Root("UIController"));
        GameManager gm = Add<GameManager>(Root("GameManager"));
        CutSceneManager_New csm = Add<CutSceneManager_New>(gm.gameObject);
        BuildUI(index, ui, gm);
        BuildGameManager(index, ui, gm, csm);
        BuildWorld(index, ui, gm);
        if (index == 0)
        {
            BuildMenu();
        }
        // This runs after every builder has set its fields and before anything is activated. Only
        // fields still null get defaults, so assigned values are kept.
        foreach (MonoBehaviour b in made)
        {
            Serialize(b, 2);
        }
        made.Clear();
        // The roots go live in the same order they were created. In a scene that also builds the
        // persistent part, SurvivalStatusManager and EnvironmentManager come first, then
        // UIController and GameManager.
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
        roots.Clear();
    }

    #region Helpers

    /// <summary>
    /// Roots start inactive, so components added afterward do not wake before their fields are set.
    /// Position is in world space.
    /// </summary>
    static GameObject Root(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = new Vector3(x, y, z);
        roots.Add(go);
        return go;
    }

    static GameObject Go(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false, the child takes a local position of zero under its
        // parent. A child created active under an inactive root stays inactive in the hierarchy
        // until Build activates the root.
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Only MonoBehaviours are recorded for Serialize. Colliders, Cameras, Lights and other
    /// built-in components are not.
    /// </summary>
    static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        if (c is MonoBehaviour b)
        {
            made.Add(b);
        }
        return c;
    }

    static T Make<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Add<T>(Go(name, parent, active));
    }

    static Text Txt(string name, GameObject parent, string text = "")
    {
        Text t = Make<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, float fill = 1f)
    {
        Image i = Make<Image>(name, parent);
        i.fillAmount = fill;
        return i;
    }

    /// <summary>
    /// Every button gets an Image next to the Button. The click listener is added only when one is
    /// given, and the active flag lets buttons start hidden.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction click, bool interactable = true, bool active = true)
    {
        GameObject go = Go(name, parent, active);
        Add<Image>(go);
        Button b = Add<Button>(go);
        b.interactable = interactable;
        if (click != null)
        {
            b.onClick.AddListener(click);
        }
        return b;
    }

    /// <summary>
    /// Panels start hidden by default. The optional text goes on a Text component on the panel
    /// object itself.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, bool active = false, string text = null)
    {
        GameObject go = Go(name, parent, active);
        Add<EasyTween>(go);
        if (text != null)
        {
            Add<Text>(go).text = text;
        }
        return go;
    }

    static T Trigger<T>(GameObject go) where T : Collider
    {
        T c = Add<T>(go);
        c.isTrigger = true;
        return c;
    }

    static AudioClip Clip(string name, float seconds)
    {
        // Mono 44.1 kHz clips, so the sample count is seconds × 44100. For example, 0.2 s gives
        // 8820 samples.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static void Anim(GameObject go, string clip, float length)
    {
        // The clip carries only a length and is registered under the given name on a new Animation
        // component.
        Add<Animation>(go).AddClip(new AnimationClip { length = length }, clip);
    }

    // Unity's serializer gives every inspector field a value: empty arrays, lists, strings, events
    // and [Serializable] class instances instead of null.
    static void Serialize(object o, int depth)
    {
        // The walk goes from the concrete type up toward MonoBehaviour, or toward object for
        // nested classes. DeclaredOnly makes each level handle only its own fields.
        for (Type t = o.GetType(); t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type ft = f.FieldType;
                // Fields that Unity would not serialize are skipped: readonly, [NonSerialized],
                // and non-public without [SerializeField]. UnityEngine.Object references are
                // skipped too and stay null, like an unassigned inspector slot.
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || typeof(UnityEngine.Object).IsAssignableFrom(ft))
                {
                    continue;
                }
                object v = f.GetValue(o);
                // A "plain" type is a concrete [Serializable] class with a parameterless
                // constructor. List<T> counts, so null lists become empty lists.
                bool plain = ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null;
                if (v == null)
                {
                    // Strings become "" and arrays become zero-length. Plain classes and
                    // UnityEvents are constructed, and anything else stays null.
                    v = ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0)
                        : plain || typeof(UnityEvent).IsAssignableFrom(ft) ? Activator.CreateInstance(ft) : null;
                    f.SetValue(o, v);
                }
                // Plain values are also descended into when they were already assigned, so their
                // own null fields get filled. Lists are not descended into. From Build's depth 2,
                // a component's class field is filled at 2, its inner class at 1 and the next
                // level at 0, which is the last one filled.
                if (v != null && plain && depth > 0 && !(v is string) && !(v is System.Collections.IList))
                {
                    Serialize(v, depth - 1);
                }
            }
        }
    }

    #endregion

    #region Persistent part

    static void BuildPersistent()
    {
        GameObject root = Root("SurvivalStatusManager");
        SurvivalStatusManager ssm = Add<SurvivalStatusManager>(root);

        // Objects under this inactive holder never wake on their own. The two panels are handed to
        // InventoryManager as its resource and item templates.
        GameObject prefabs = Go("Prefabs", root, false);
        GameObject rp = Go("BackpackResource_Panel", prefabs);
        BackpackResource_Panel rpp = Add<BackpackResource_Panel>(rp);
        rpp.BGRIcon = Img("BGRIcon", rp);
        rpp.BGRTitle = Txt("BGRTitle", rp);
        rpp.BGRQuantity = Txt("BGRQuantity", rp, "0");
        GameObject ip = Go("BackpackItem_Panel", prefabs);
        BackpackItem_Panel ipp = Add<BackpackItem_Panel>(ip);
        ipp.BGIIcon = Img("BGIIcon", ip);
        ipp.ItemButton = Btn("ItemButton", ip, null);
        ipp.C_CountBG = Go("C_CountBG", ip, false);
        ipp.C_CountText = Txt("C_CountText", ipp.C_CountBG, "0");
        ipp.A_CountBG = Go("A_CountBG", ip, false);
        ipp.A_CountText = Txt("A_CountText", ipp.A_CountBG, "0");
        ipp.SelectedWeaponCheck = Go("SelectedWeaponCheck", ip, false);

        // The chained assignment gives SurvivalStatusManager and the local the same
        // InventoryManager.
        InventoryManager im = ssm.IM = Make<InventoryManager>("InventoryManager", root);
        GameObject imGo = im.gameObject;
        im.BPR_ResourcePanelPrefab = rp;
        im.BPI_ItemButtonPrefab = ip;
        GameObject bp = im.BP_Inventory = Go("BP_Inventory", imGo, false);
        im.BP_Resources = Go("BP_Resources", bp);
        im.BPR_ScrollView = Go("BPR_ScrollView", im.BP_Resources);
        im.BPRSV_Content = Make<BackpackResource_Content>("BPRSV_Content", im.BPR_ScrollView);
        im.BP_Item = Go("BP_Item", bp);
        im.BPI_ConsumablesScrollView = Go("BPI_ConsumablesScrollView", im.BP_Item);
        im.BPI_CSV_Content = Make<BackpackItem_Content>("BPI_CSV_Content", im.BPI_ConsumablesScrollView);
        im.BPI_WeaponsScrollView = Go("BPI_WeaponsScrollView", im.BP_Item);
        im.BPI_WSV_Content = Make<BackpackItem_Content>("BPI_WSV_Content", im.BPI_WeaponsScrollView);
        im.BPI_AmmoScrollView = Go("BPI_AmmoScrollView", im.BP_Item);
        im.BPI_ASV_Content = Make<BackpackItem_Content>("BPI_ASV_Content", im.BPI_AmmoScrollView);
        GameObject details = im.BP_SelectedItemDetails = Go("BP_SelectedItemDetails", bp);
        im.BPSID_ItemIcon = Img("BPSID_ItemIcon", details);
        im.BPSID_DP_Title = Txt("BPSID_DP_Title", details);
        im.BPSID_DP_Description = Txt("BPSID_DP_Description", details);
        im.BPSID_DP_UseButton = Btn("BPSID_DP_UseButton", details, null);

        // These names come out of the two Selects below in the same order, so backPackResources[i]
        // and BPR_Icons[i] are the same resource. The ids passed to Resource() and to Weapons'
        // A_ResourceID line up with these positions. For example, 0 is Wood for the tree, 2 is
        // Metal and 6 is Gunpowder.
        string[] resources = { "Wood", "Stone", "Metal", "Cloth", "Scrap", "Rope", "Gunpowder", "Brick", "Glass" };
        im.backPackResources = resources.Select(n => new BackPackResources { ResourceName = n }).ToList();
        im.BPR_Icons = resources.Select(n => new Sprite(n + "Icon")).ToList();
        im.backPackItems = new BackPackItems();
        im.backPackItems.BPI_Consumables = new List<BackPackItemConsumables>
        {
            new BackPackItemConsumables { C_Name = "Water Bottle", c_Type = BackPackItemConsumables.C_Type.Drink, C_Description = "Clean water.", ThirstDecreaseValue = 40 },
            new BackPackItemConsumables { C_Name = "Canned Beans", c_Type = BackPackItemConsumables.C_Type.Food, C_Description = "A filling meal.", HungerDecreaseValue = 40, HealthIncreaseValue = 5 },
            new BackPackItemConsumables { C_Name = "Medkit", c_Type = BackPackItemConsumables.C_Type.Medicine, C_Description = "Heals wounds.", HealthIncreaseValue = 30 },
        };
        // Icons are built from the consumable list in its order, so icon i belongs to consumable
        // i.
        im.BPI_Consumable_Icons = im.backPackItems.BPI_Consumables.Select(c => new Sprite(c.C_Name + " Icon")).ToList();

        GameObject st = im.ST_Panel = Go("ST_Panel", bp);
        GameObject bar = im.STP_StatusBar = Go("STP_StatusBar", st);
        im.TimeText = Txt("TimeText", bar, "00:00");
        im.WeatherTypeIcon = Img("WeatherTypeIcon", bar);
        im.DayTypeIcon = Img("DayTypeIcon", bar);
        im.HungerSliderImage = Img("HungerSliderImage", bar);
        im.HungerPercentage = Txt("HungerPercentage", bar, "100%");
        im.ThirstSliderImage = Img("ThirstSliderImage", bar);
        im.ThirstPercentage = Txt("ThirstPercentage", bar, "100%");
        im.CloseButton = Btn("CloseButton", bar, ssm.SwitchInventoryState);
        GameObject info = im.STP_PlayerInfo = Go("STP_PlayerInfo", st);
        im.PlayerName = Txt("PlayerName", info, "Survivor");
        im.PlayerHealthValue = Txt("PlayerHealthValue", info, "100%");
        im.PlayerHealthBar = Img("PlayerHealthBar", info);
        im.WarningPanel = Make<UIFadeOut>("WarningPanel", imGo);
        im.WarningPanel.MessagePanel = Go("MessagePanel", im.WarningPanel.gameObject, false);
        im.WarningPanel.MessageText = Txt("MessageText", im.WarningPanel.MessagePanel);

        // The same PlayerVitals is set on SurvivalStatusManager and InventoryManager, and pv.IM
        // points back to the same InventoryManager.
        PlayerVitals pv = ssm.PV = im.PV = Make<PlayerVitals>("PlayerVitals", root);
        pv.IM = im;
        pv.HealthFallRate = 1;
        pv.CurrentHungerLevel = 100f;
        pv.HungerFallRate = 2;
        pv.CurrentThirstLevel = 100f;
        pv.ThirstFallRate = 1;

        InGameTimeManager igtm = ssm.IGTM = Make<InGameTimeManager>("InGameTimeManager", root);
        igtm.IM = im;
        igtm.DayCycleLength = 240f;
        igtm.HoursPerDay = 24f;
        igtm.DawnTimeOffSet = 6f;
        // Four icons in the order dawn, day, dusk, night.
        igtm.DayTypeIcons = new[] { new Sprite("DawnIcon"), new Sprite("DayIcon"), new Sprite("DuskIcon"), new Sprite("NightIcon") };

        BuildMap(ssm, ssm.MM = Make<MapManager>("MapManager", root));

        MiscInventoryManager mim = ssm.MIM = Make<MiscInventoryManager>("MiscInventoryManager", root);
        GameObject craft = ssm.WeaponCraftingPanel = Go("WeaponCraftingPanel", mim.gameObject, false);
        mim.CraftingWeaponPanels = new List<GameObject>();
        for (int i = 0; i < 12; i++)
        {
            // id is a fresh copy each pass. Each lambda therefore calls CraftWeapon with its own 1
            // to 12; capturing i would give every button the loop's final value.
            int id = i + 1;
            GameObject panel = Go("CraftingPanel_" + id, craft);
            Btn("WButton", panel, () => mim.CraftWeapon(id));
            Go("UpgradeCheck", panel, false);
            mim.CraftingWeaponPanels.Add(panel);
        }
        Btn("CloseCraftingButton", craft, () => craft.SetActive(false));
        GameObject upgrades = ssm.HomeBaseUpgradePanel = Go("HomeBaseUpgradePanel", mim.gameObject, false);
        GameObject[] buttons = new GameObject[4], checks = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            int level = i + 1;
            // level is copied for the same reason. The four upgrade buttons start
            // non-interactable, and each has a hidden check object with the matching number.
            buttons[i] = Btn("UpgradeLvl_" + level, upgrades, () => mim.UpgradeHomeBase(level), false).gameObject;
            checks[i] = Go("UpgradeLvl_" + level + "_Check", upgrades, false);
        }
        Btn("CloseUpgradeButton", upgrades, () => upgrades.SetActive(false));
        mim.UpgradeLvl_1 = buttons[0];
        mim.UpgradeLvl_2 = buttons[1];
        mim.UpgradeLvl_3 = buttons[2];
        mim.UpgradeLvl_4 = buttons[3];
        mim.UpgradeLvl_1_Check = checks[0];
        mim.UpgradeLvl_2_Check = checks[1];
        mim.UpgradeLvl_3_Check = checks[2];
        mim.UpgradeLvl_4_Check = checks[3];

        GameObject envRoot = Root("EnvironmentManager");
        EnvironmentManager em = Add<EnvironmentManager>(envRoot);
        string[] environments = { "Env_HomeBase", "Env_City", "Env_Forest" };
        // Only the first environment, Env_HomeBase, starts active.
        em.Environments = environments.Select((n, i) => Go(n, envRoot, i == 0)).ToArray();
        em.UpgradeColliders = new Collider[2];
        for (int i = 0; i < em.UpgradeColliders.Length; i++)
        {
            // Both upgrade colliders are triggers under Env_HomeBase and start disabled.
            em.UpgradeColliders[i] = Trigger<BoxCollider>(Go("UpgradeCollider_" + (i + 1), em.Environments[0]));
            em.UpgradeColliders[i].enabled = false;
        }
        em.HBM = Make<HomebaseManager>("HomebaseManager", envRoot);
        // BaseUpgrade_1 to BaseUpgrade_4 start hidden under HomebaseManager.
        em.HBM.UpgradeObjects = Enumerable.Range(1, 4).Select(n => Go("BaseUpgrade_" + n, em.HBM.gameObject, false)).ToArray();
    }

    static void BuildMap(SurvivalStatusManager ssm, MapManager mm)
    {
        GameObject map = mm.MapUIPanel = Go("MapUIPanel", mm.gameObject);
        GameObject content = Go("MapContent", map);
        // Each map button carries its own LevelManager on the same object, and clicking it calls
        // that LevelManager's ShowLevelDetails. The title is "Home Base" for the home base and
        // "Level <scene>" otherwise, and the level image sprite is named after the title.
        LevelManager Level(string name, LevelManager.LevelType type, int scene, int environment, float time, Vector3 position, bool interactable)
        {
            Button b = Btn(name, content, null, interactable);
            b.transform.localPosition = position;
            LevelManager lm = Add<LevelManager>(b.gameObject);
            lm.MM = mm;
            lm.LType = type;
            lm.LevelSceneNumber = scene;
            lm.LevelEnvironmentID = environment;
            lm.LevelTitle = type == LevelManager.LevelType.HomeBase ? "Home Base" : "Level " + scene;
            lm.LevelImage = new Sprite(lm.LevelTitle);
            lm.LevelTravelTimeInSeconds = time;
            b.onClick.AddListener(lm.ShowLevelDetails);
            return lm;
        }
        // The home base is scene 1 and environment 0, with 15 travel time, and is the only map
        // button built interactable.
        mm.HomeBaseButton = Level("HomeBaseButton", LevelManager.LevelType.HomeBase, 1, 0, 15f, Vector3.zero, true).gameObject;
        // Completing level 8 unlocks an eighth button: the map's "coming soon" spot, which leads to level 8 again.
        mm.StoryLevelButtons = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // For i from 0 to 7, the scene is min(i+2, 8) and the environment alternates between 1
            // and 2. Travel time is 20+10i: 20 for StoryLevel2, 90 for ComingSoon. The x position
            // steps by 100 and y cycles through 0, 40, 80. Every story button starts
            // non-interactable.
            mm.StoryLevelButtons[i] = Level(i < 7 ? "StoryLevel" + (i + 2) : "ComingSoon", LevelManager.LevelType.StoryLevel, Math.Min(i + 2, 8), 1 + i % 2, 20f + 10f * i, new Vector3(100f * (i + 1), 40f * (i % 3), 0), false).gameObject;
            // Each story button gets a disabled "Pulse" scale tween toward 1.2 × 1.2.
            TweenScale pulse = Make<TweenScale>("Pulse", mm.StoryLevelButtons[i]);
            pulse.enabled = false;
            pulse.to = new Vector3(1.2f, 1.2f, 1f);
        }
        mm.PlayerAvatar = Go("PlayerAvatar", content).transform;

        // The detail panel starts hidden. Its buttons, and the confirmation panel's Yes and No,
        // call straight into MapManager.
        GameObject root = mm.LevelDetailPanelRoot = Go("LevelDetailPanelRoot", map, false);
        GameObject panel = mm.LevelDetailPanel = Go("LevelDetailPanel", root);
        mm.LevelTitle = Txt("LevelTitle", panel);
        mm.LevelImage = Img("LevelImage", panel);
        mm.LevelTravelTime = Txt("LevelTravelTime", panel);
        mm.LDP_ButtonsPanel = Go("LDP_ButtonsPanel", panel);
        Btn("WalkButton", mm.LDP_ButtonsPanel, mm.WalkButton);
        Btn("FastTravelButton", mm.LDP_ButtonsPanel, mm.FastTravelButton);
        Btn("LDP_CloseButton", mm.LDP_ButtonsPanel, mm.CloseLevelDetailsPanel);
        mm.LDP_ConfirmationPanel = Go("LDP_ConfirmationPanel", panel, false);
        mm.LDP_CP_Text = Txt("LDP_CP_Text", mm.LDP_ConfirmationPanel);
        Btn("YesButton", mm.LDP_ConfirmationPanel, mm.YesButton);
        Btn("NoButton", mm.LDP_ConfirmationPanel, mm.NoButton);
        mm.PA_TravelTimePanel = Go("PA_TravelTimePanel", map, false);
        mm.PA_TravelTimeText = Txt("PA_TravelTimeText", mm.PA_TravelTimePanel, "00:00");
        // The credits panel is stored as its EasyTween, not as the GameObject.
        mm.CreditsPanel = Panel("CreditsPanel", map, false, "Credits").GetComponent<EasyTween>();
        mm.MapUICloseButton = Btn("MapUICloseButton", map, ssm.SwitchMapState);
        Btn("CreditsButton", map, mm.SwitchCreditsPanelState);
        Btn("ReplayCutSceneButton", map, mm.ReplayCutScene);
        Btn("RateUsButton", map, mm.RateUsButtonAction);
        Btn("MoreAppsButton", map, mm.MoreAppsButtonAction);
        Btn("PrivacyPolicyButton", map, mm.PrivacyPolicyButtonAction);
    }

    #endregion

    #region UIController

    static void BuildUI(int index, UIController ui, GameManager gm)
    {
        GameObject root = ui.gameObject;
        Add<AudioSource>(root);
        ui.buttonPress = Clip("ButtonPress", 0.2f);
        // The in-game HUD starts active only in story levels, index 2 and up. In the intro and the
        // home base it starts hidden.
        ui.InGameUI = Go("InGameUI", root, index >= 2);
        ui.controls = Go("controls", ui.InGameUI);
        ui.MiniMap = Go("MiniMap", ui.InGameUI);
        // These Text and Image components are created, but only their GameObjects are stored in
        // the UI fields.
        ui.cash_text_UI = Txt("cash_text_UI", ui.InGameUI, "0$").gameObject;
        ui.cash_image_UI = Img("cash_image_UI", ui.InGameUI).gameObject;
        ui.people_text_UI = Txt("people_text_UI", ui.InGameUI, "0 / 3").gameObject;
        ui.lockPick_Count_UI = Txt("lockPick_Count_UI", ui.InGameUI, "0").gameObject;
        ui.gunAmmo_Count_UI = Txt("gunAmmo_Count_UI", ui.controls, "0");
        ui.throw_Count_UI = Txt("throw_Count_UI", ui.controls, "0");
        ui.PunchAttackButton = Btn("Attack_Button", ui.controls, null).gameObject;
        // The melee button starts hidden, while the ranged and throw buttons are shown but not
        // interactable. The punch button has no listener here.
        ui.MeleeAttackButton = Btn("MeleeAttack_Butt", ui.controls, gm.MeleeAttackStart, true, false).gameObject;
        ui.RangedAttackButton = Btn("FireGun_Butt", ui.controls, null, false).gameObject;
        ui.ThrowAttackButton = Btn("ThrowAttack_Butt", ui.controls, gm.ThrowAttackStart, false).gameObject;
        Btn("SpecialAttack_Button", ui.controls, gm.SpecialAttack);
        Btn("CrouchButton", ui.controls, null);
        Btn("switchMelee", ui.controls, gm.Switch_MeleeWeapon);
        Btn("PauseButton", ui.controls, ui.PauseGame);
        Btn("InventoryButton", ui.controls, ui.OpenCloseInventory);
        Btn("MapButton", ui.controls, gm.SwitchMapPanel);
        ui.HomeBaseUpgradeButton = Btn("HomeBaseUpgradeButton", ui.controls, gm.OpenHomeBaseUpgradePanel).gameObject;
        ui.WeaponCraftingButton = Btn("WeaponCraftingButton", ui.controls, gm.OpenWeaponsCraftingPanel).gameObject;
        // Both pick-up buttons start hidden; only the pick-up one has a listener.
        ui.ItemPickUpButton = Btn("ItemPickUpButton", ui.controls, ui.ResourcePickUp_Started, true, false);
        ui.ItemExtractionButton = Btn("ItemExtractionButton", ui.controls, null, true, false);

        ui.vehicleControls = Go("vehicleControls", root, false);
        ui.steerUI_Car = Go("steerUI_Car", ui.vehicleControls);
        ui.buttonUI_Car = Go("buttonUI_Car", ui.vehicleControls, false);
        Btn("ChangeDriveInputButton", ui.vehicleControls, ui.ChangeDriveInput);
        // The enter-door button starts hidden and non-interactable. Its listener is added after
        // the CarDoorButton exists, so the lambda calls that door with true, and the exit door
        // below is wired the same way with false. LockPick_UI sits under the enter button, so it
        // is shown and hidden with it.
        ui.EnterCarDoor_UI = Btn("EnterCarDoor_UI", root, null, false, false).gameObject;
        CarDoorButton enterDoor = Add<CarDoorButton>(ui.EnterCarDoor_UI);
        ui.EnterCarDoor_UI.GetComponent<Button>().onClick.AddListener(() => enterDoor.enterexit(true));
        ui.LockPick_UI = Btn("LockPick_UI", ui.EnterCarDoor_UI, enterDoor.PickCarLock).gameObject;
        ui.ExitCarDoor_UI = Btn("ExitCarDoor_UI", root, null, true, false).gameObject;
        CarDoorButton exitDoor = Add<CarDoorButton>(ui.ExitCarDoor_UI);
        ui.ExitCarDoor_UI.GetComponent<Button>().onClick.AddListener(() => exitDoor.enterexit(false));

        // The result, pause and help panels each get a caption Text and their own buttons. Both
        // result panels carry a separate "RestartButton" and "MainMenuButton".
        ui.LevelCompletePanel = Panel("LevelCompletePanel", root, false, "Level Complete");
        Btn("NextButton", ui.LevelCompletePanel, ui.LoadNextLevel);
        Btn("RestartButton", ui.LevelCompletePanel, ui.Restart);
        Btn("MainMenuButton", ui.LevelCompletePanel, ui.GoToMainMenu);
        ui.LevelFailedPanel = Panel("LevelFailedPanel", root, false, "Level Failed");
        Btn("RestartButton", ui.LevelFailedPanel, ui.Restart);
        Btn("MainMenuButton", ui.LevelFailedPanel, ui.GoToMainMenu);
        ui.PausePanel = Panel("PausePanel", root, false, "Paused");
        Btn("ResumeButton", ui.PausePanel, ui.ResumeGame);
        ui.HelpPanel = Panel("HelpPanel", root, false, "Help");
        Btn("CloseHelpButton", ui.HelpPanel, ui.CloseHelpInfo);
        ui.InventoryPanel = Panel("InventoryPanel", root);
        ui.Detail_Section = new[] { Img("Detail_Section_1", ui.InventoryPanel), Img("Detail_Section_2", ui.InventoryPanel) };
        ui.FadePanel = Panel("FadePanel", root, true);
        // The caption reads "Home Base" for scene 1 and "Level <index>" for every other scene,
        // scene 0 included.
        ui.levelTitle = Panel("levelTitle", root, false, index == 1 ? "Home Base" : "Level " + index);
        Add<AudioSource>(ui.levelTitle).clip = Clip("LevelName", 1.5f);
        ui.Tutorial_Intro_Panel = Panel("Tutorial_Intro_Panel", root, false, "Find the others and get out alive.");
        ui.CutSceneSamaan = Go("CutSceneSamaan", root);
        ui.blockedAreaText = Go("blockedAreaText", root, false);
        Txt("Text", ui.blockedAreaText);
        ui.loading = Go("loading", root, false);
        hintLoading hints = Make<hintLoading>("hints", ui.loading);
        hints.hints = new[] { "Eat and drink to stay alive.", "Cut trees with an axe for wood.", "Break rocks with a pickaxe.", "Craft weapons at the home base." };
        hints.hint_text = Txt("hint_text", hints.gameObject).gameObject;
        // BuildWorld finds this object by its name "ConversationText".
        Txt("ConversationText", root);

        ui.isShop = true;
        ui.CurrencyImage = new Sprite("Currency");
        GameObject shop = Go("ShopUI", root);
        Add<ShopUI_Root>(shop).Footer_CurrencyAmount = Txt("Footer_CurrencyAmount", shop, "0$");
        ui.Shops = new[] { shop };
        ui.noWeaponImage = new Sprite("NoWeapon");
        ui.NoThrowWeaponUIButtonImage = new Sprite("NoThrowWeapon");
        ui.unityad = Go("unityad", root, false);
        vHUDController hud = Make<vHUDController>("HUD", root);
        hud.Health_Filler = Img("Health_Filler", hud.gameObject);
        Btn("BuyButton", root, gm.UseItem, true, false);
        Txt("BuyText", root);

        // The cut-scene fade starts active only in the intro, where the CSA2 animation with its
        // 5-second clip is also built.
        ui.CutSceneFade = Panel("CutSceneFade", root, index == 0).GetComponent<EasyTween>();
        ui.CutSceneBlackBars = Go("CutSceneBlackBars", root, false);
        if (index == 0)
        {
            ui.CSA2 = Make<CutSceneAnimation>("CSA2", root);
            Anim(ui.CSA2.gameObject, "CutScene2", 5f);
        }
        ui.BGMusic = Go("BGMusic", root, false);
        ui.BGAudio_TStorm = Go("BGAudio_TStorm", root);
        // Both audio objects get a looping 60-second clip and a disabled 3-second volume tween.
        // The music object starts hidden and the storm object starts active.
        foreach (GameObject audio in new[] { ui.BGMusic, ui.BGAudio_TStorm })
        {
            AudioSource source = Add<AudioSource>(audio);
            source.clip = Clip(audio.name, 60f);
            source.loop = true;
            TweenVolume fade = Add<TweenVolume>(audio);
            fade.enabled = false;
            fade.duration = 3f;
        }
        ui.SplashImage = Panel("SplashImage", root).GetComponent<EasyTween>();
        ui.LogoImage = Panel("LogoImage", root).GetComponent<EasyTween>();
        ui.LoadingObject = Go("LoadingObject", root, false);
        ui.LoadingUI = Go("LoadingUI", root, false);

        // The sniper objects are built in every scene, hidden; only the flag depends on the scene.
        ui.isSniperLevel = index == SniperLevel;
        ui.SniperObject = Go("SniperObject", root, false);
        ui.SniperUI = Go("SniperUI", root, false);
        ui.SniperHealthFiller = Img("SniperHealthFiller", ui.SniperUI, 1f);
        ui.WorldSpaceUICanvas = Go("WorldSpaceUICanvas", root);
        ui.LoadingPanel = Go("LoadingPanel", ui.WorldSpaceUICanvas, false);
        // The loading bar starts empty, fill 0.
        ui.LoadingBar = Img("LoadingBar", ui.LoadingPanel, 0f);
    }

    #endregion

    #region GameManager

    static void BuildGameManager(int index, UIController ui, GameManager gm, CutSceneManager_New csm)
    {
        GameObject root = gm.gameObject;
        gm.uicontroller = ui;
        // audioManager holds exactly one source, on the GameManager object.
        gm.audioManager = new[] { Add<AudioSource>(root) };
        gm.Currency = "$";
        // Three matches the three enemies BuildWorld places. allKilledComplete is set for the
        // story levels.
        gm.levelEnemies = 3;
        gm.allKilledComplete = index >= 2;
        gm.isCutSceneLevel = index == 0;
        gm.isHomeBaseLevel = index == 1;
        gm.HBAnimationSpeed = 1f;

        // The minimap camera sits 50 units above the origin. Its GUIManager is off only in scene
        // 2.
        GameObject minimap = gm.minimapCam = Root("MiniMapCamera", 0, 50, 0);
        Add<Camera>(minimap);
        Add<GUIManager>(minimap).enabled = index != 2;
        gm.player_Cam = Root("PlayerCamera", 0, 10, -8);
        // The player camera renders only in the home base, and its listener is off only in the
        // intro.
        Add<Camera>(gm.player_Cam).enabled = index == 1;
        Add<AudioListener>(gm.player_Cam).enabled = index != 0;
        gm.car_Cam = Root("CarCamera", 10, 8, -8);
        Add<Camera>(gm.car_Cam).enabled = false;
        Add<AudioListener>(gm.car_Cam);
        gm.directional_Light = Root("DirectionalLight");
        Add<Light>(gm.directional_Light);

        GameObject sky = Root("Sky");
        gm.Sky_Pivot = sky.transform;
        // Both lights hang off the Sky pivot, the sun 100 units above and the moon 100 below at
        // half intensity.
        gm.Sky_SunLight = Make<Light>("SunLight", sky);
        gm.Sky_SunLight.transform.localPosition = new Vector3(0, 100, 0);
        gm.Sky_MoonLight = Make<Light>("MoonLight", sky);
        gm.Sky_MoonLight.transform.localPosition = new Vector3(0, -100, 0);
        gm.Sky_MoonLight.intensity = 0.5f;

        GameObject lightning = Root("Lightning");
        gm.Lightning = Add<LightningEffect>(lightning);
        // The flash light starts disabled, with two thunder clips of 3 and 4 seconds.
        gm.Lightning.DLightning = Make<Light>("DLightning", lightning);
        gm.Lightning.DLightning.enabled = false;
        gm.Lightning.ThunderSounds = new[] { Clip("Thunder1", 3f), Clip("Thunder2", 4f) };
        gm.Lightning.audioSource = Add<AudioSource>(lightning);

        GameObject rig = Root("CutSceneCamRig", 0, 5, -15);
        gm.TweenObject = Add<TweenPosition>(rig);
        gm.TweenObject.enabled = false;
        // The rig is a root, so its local position equals its world start (0, 5, -15). The
        // disabled tween would move it to (0, 3, -6) over 8 time units.
        gm.TweenObject.from = rig.transform.localPosition;
        gm.TweenObject.to = new Vector3(0, 3, -6);
        gm.TweenObject.duration = 8f;
        gm.CutSceneCam1 = Go("CutSceneCam1", rig);
        // The first cut-scene camera and its listener are on only in the intro. The second
        // cut-scene camera starts fully off.
        Add<Camera>(gm.CutSceneCam1).enabled = index == 0;
        Add<AudioListener>(gm.CutSceneCam1).enabled = index == 0;
        Add<CameraShake>(gm.CutSceneCam1);
        gm.CutSceneCam2 = Go("CutSceneCam2", root);
        Add<Camera>(gm.CutSceneCam2).enabled = false;
        Add<AudioListener>(gm.CutSceneCam2).enabled = false;
        // Two objective objects start hidden under GameManager.
        gm.EnableAfterCutScene1 = new[] { Go("Objective1", root, false), Go("Objective2", root, false) };
        if (index == 1)
        {
            // Only the home base gets the arrival holder, with a 33-long "HomeBaseArrival" clip
            // and a disabled camera inside.
            gm.HBCutSceneHolder = Go("HBCutSceneHolder", root, false);
            Anim(gm.HBCutSceneHolder, "HomeBaseArrival", 33f);
            gm.HBCutSceneCam = Go("HBCutSceneCam", gm.HBCutSceneHolder);
            Add<Camera>(gm.HBCutSceneCam).enabled = false;
        }
        if (index == 2)
        {
            // Only scene 2 gets fog and cutscenes. Two intro cutscenes each get a 4-second voice
            // clip, a camera caption and a black-screen caption. Both captions are parented under
            // the UIController and start hidden.
            RenderSettings.fog = true;
            csm.hasCutscene = true;
            GameObject holder = Root("CutScenes_Jalvebex");
            csm.Intro_CutScenes = new GameObject[2];
            csm.cutscenes_Texts_Cam = new GameObject[2];
            csm.cutscenes_Texts_Black = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                csm.Intro_CutScenes[i] = Go("IntroCutScene" + (i + 1), holder, false);
                Add<AudioSource>(csm.Intro_CutScenes[i]).clip = Clip("CutSceneVoice" + (i + 1), 4f);
                csm.cutscenes_Texts_Cam[i] = Panel("CutSceneCamText" + (i + 1), ui.gameObject, false, i == 0 ? "The city fell in one night." : "Nobody came to help.");
                csm.cutscenes_Texts_Black[i] = Go("CutSceneBlackText" + (i + 1), ui.gameObject, false);
                Add<Text>(csm.cutscenes_Texts_Black[i]).text = i == 0 ? "Day 1" : "Day 2";
            }
        }
    }

    #endregion

    #region World

    static void BuildWorld(int index, UIController ui, GameManager gm)
    {
        GameObject player = gm.player = Root("Player");
        // The Player tag is set before activation, so anything that looks the player up by tag at
        // wake time can find it.
        player.tag = "Player";
        Add<CapsuleCollider>(player);
        Add<Animator>(player);
        Add<AudioSource>(player);
        Add<vTopDownController>(player);
        Add<vThirdPersonInput>(player);
        PlayerScript ps = Add<PlayerScript>(player);
        GameObject zone = Go("SpecialAttackZone", player);
        // The trigger zone sits one unit in front of the player in local space.
        zone.transform.localPosition = new Vector3(0, 0, 1);
        Trigger<BoxCollider>(zone);
        ps.saz = Add<SpecialAttackZoneScript>(zone);
        ps.Attack_Button = ui.PunchAttackButton;
        ps.MeleeAttack_Butt = ui.MeleeAttackButton;
        ps.FireGun_Butt = ui.RangedAttackButton;
        ps.ThrowAttack_Butt = ui.ThrowAttackButton;
        // These three buttons were built without being stored, so they are found here by name
        // under controls.
        ps.SpecialAttack_Button = ui.controls.transform.Find("SpecialAttack_Button").gameObject;
        ps.CrouchButton = ui.controls.transform.Find("CrouchButton").gameObject;
        ps.switchMelee = ui.controls.transform.Find("switchMelee").gameObject;

        string[] melee = { "Punch", "Knife", "Axe", "PickAxe", "Bat" };
        GameObject meleeHolder = Go("MeleeWeaponMeshes", player);
        ps.MeleeWeaponMeshes = new PlayerAttackCheck[melee.Length];
        for (int i = 0; i < melee.Length; i++)
        {
            GameObject w = Go(melee[i], meleeHolder, false);
            Trigger<BoxCollider>(w);
            Add<TrailRenderer>(Go("Trail", w)).enabled = false;
            PlayerAttackCheck a = ps.MeleeWeaponMeshes[i] = Add<PlayerAttackCheck>(w);
            // Only index 0, Punch, is a punch attack and available from the start. Axe (2) and
            // PickAxe (3) get their own damage types. Damage is 10+10i, from 10 for Punch to 50
            // for Bat, and the attack ids run 1 to 5.
            a.hittingObject = i == 0 ? PlayerAttackCheck.HittingObject.PunchMelee : PlayerAttackCheck.HittingObject.specialMelee;
            a.damageType = i == 2 ? PlayerAttackCheck.WeaponDamageType.Axe : i == 3 ? PlayerAttackCheck.WeaponDamageType.PickAxe : PlayerAttackCheck.WeaponDamageType.None;
            a.W_Name = melee[i];
            a.W_Description = i == 0 ? "Your bare fists." : "A melee weapon: " + melee[i] + ".";
            a.W_Icon = new Sprite(melee[i] + "Icon");
            a.UIButtonSprite = new Sprite(melee[i] + "Button");
            a.isAvailable = i == 0;
            a.MeleeAttack_ID = i + 1;
            a.damage = 10f + 10f * i;
        }
        string[] ranged = { "Pistol", "Rifle", "Shotgun", "SMG" }, thrown = { "ThrowingKnife", "Shuriken", "Grenade", "Molotov" };
        int[] rangedRounds = { 12, 30, 8, 40 }, thrownRounds = { 5, 8, 3, 3 };
        // firstId continues the numbering after the melee list. Ranged A_IDs are 5 to 8 and thrown
        // ones 9 to 12.
        ps.RangedWeaponMeshes = Weapons("RangedWeaponMeshes", player, ranged, rangedRounds, PlayerWeaponScript.WeaponType.RangedWeapon, melee.Length);
        ps.ThrowWeaponPrefabs = Weapons("ThrowWeaponPrefabs", player, thrown, thrownRounds, PlayerWeaponScript.WeaponType.ThrowableWeapon, melee.Length + ranged.Length);
        // Four character meshes and hair props, A to D, matching the four characters offered in
        // the menu.
        gm.CharacterMeshes = "ABCD".Select(c => Go("CharacterMesh_" + c, player)).ToArray();
        gm.CharacterHairProps = "ABCD".Select(c => Go("CharacterHair_" + c, player)).ToArray();

        GameObject hud = ui.transform.Find("HUD").gameObject;
        GameObject buy = ui.transform.Find("BuyButton").gameObject;
        Text buyText = ui.transform.Find("BuyText").GetComponent<Text>();
        // Tuple columns are name, item type, value, cost and buy id. The melee ids 1 to 3 match
        // the positions of Knife, Axe and PickAxe in the melee array.
        var items = new (string name, vHealthItem.ItemType type, float value, float cost, int id)[]
        {
            ("Shop_Drink", vHealthItem.ItemType.Drink_Item, 25f, 50f, 0),
            ("Shop_LockPick", vHealthItem.ItemType.LockPick, 1f, 20f, 0),
            ("Shop_melee_Knife", vHealthItem.ItemType.MeleeWeapon, 0f, 100f, 1),
            ("Shop_melee_Axe", vHealthItem.ItemType.MeleeWeapon, 0f, 120f, 2),
            ("Shop_melee_PickAxe", vHealthItem.ItemType.MeleeWeapon, 0f, 120f, 3),
            ("Shop_throwable_ThrowingKnife", vHealthItem.ItemType.ThrowWeapon, 0f, 25f, 0),
            ("Shop_ranged_Pistol", vHealthItem.ItemType.RangedWeapon, 0f, 150f, 0),
        };
        for (int i = 0; i < items.Length; i++)
        {
            // Shop items stand in a row at x -10, three units apart along z, so the seventh sits
            // at z 18. Each can be bought 3 times.
            GameObject go = Root(items[i].name, -10, 0, 3f * i);
            Trigger<BoxCollider>(go);
            Add<AudioSource>(go);
            vHealthItem item = Add<vHealthItem>(go);
            item.Item_Type = items[i].type;
            item.value = items[i].value;
            item.item_cost = items[i].cost;
            item.buyid = items[i].id;
            item.hud = hud;
            item.buyButton = buy;
            item.buyText = buyText;
            item.noOfBought = 3;
        }

        var res = CollectResource.CollectedResourceType.ResourceItem;
        var eat = CollectResource.CollectedResourceType.ConsumableItem;
        // Each tuple is (kind, id, amount), with resource ids indexing the resource names in
        // BuildPersistent. Supplies gives consumables 0 and 1 twice each and 2 once, plus Cloth 2,
        // Rope 1 and Gunpowder 1. The scrap pile gives Metal, Scrap and Glass, the tree 10 Wood,
        // and the rock Stone and Brick.
        Resource("Supplies", ResourceCollectionItem.CollectionItemType.PickUpItem, 5, 0, 5,
            (eat, 0, 2), (eat, 1, 2), (eat, 2, 1), (res, 3, 2), (res, 5, 1), (res, 6, 1));
        Resource("ScrapPile", ResourceCollectionItem.CollectionItemType.ExtractionItem, 5, 0, 10, (res, 2, 4), (res, 4, 4), (res, 8, 2));
        Resource("Tree", ResourceCollectionItem.CollectionItemType.CutDownItem, 8, 0, 5, (res, 0, 10));
        Resource("Rock", ResourceCollectionItem.CollectionItemType.DisintegrateItem, 8, 0, 10, (res, 1, 6), (res, 7, 3));

        GameObject carRoot = Root("CarRoot", 10, 0, 0);
        Add<AudioSource>(carRoot);
        GameObject car = Go("Car", carRoot);
        car.tag = "PlayerCar";
        Add<BoxCollider>(car);
        Add<AudioSource>(car);
        // The car starts locked. Its door button, built in BuildUI, gets this car, and the car
        // stop at the same spot refers to that button.
        Add<EnterCar>(car).isLocked = true;
        ui.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = car;
        GameObject stop = Root("CarStop", 10, 0, 0);
        Trigger<BoxCollider>(stop);
        Add<CarStop>(stop).carDoorButton = ui.EnterCarDoor_UI;

        GameObject water = Root("Water", -5, 0, -10);
        // The tags "Water" and "blockedArea" are set on plain, non-trigger colliders.
        water.tag = "Water";
        Add<BoxCollider>(water);
        GameObject blocked = Root("BlockedArea", 0, 0, -20);
        blocked.tag = "blockedArea";
        Add<BoxCollider>(blocked);
        GameObject crate = Root("Crate", 0, 0, 2);
        Add<BoxCollider>(crate);
        Add<Rigidbody>(crate);
        for (int i = 0; i < 3; i++)
        {
            // Enemy i stands at (3i, 0, 5+5i), which gives (0,0,5), (3,0,10) and (6,0,15), each
            // with 100 health.
            GameObject enemy = Root("Enemy" + (i + 1), 3f * i, 0, 5f + 5f * i);
            Add<HealthManager>(enemy).health = 100f;
            Add<EnemyAI_Alternate>(enemy);
            Add<Animator>(enemy);
            Add<NavMeshAgent>(enemy);
            Add<CapsuleCollider>(enemy);
            Add<Rigidbody>(enemy);
            Add<AICharacterControl>(enemy);
            Add<ThirdPersonCharacter>(enemy);
            Go("EnemyVision", enemy);
        }
        GameObject talk = Root("ConversationArea", -5, 0, 5);
        Trigger<BoxCollider>(talk);
        TriggerActionScript_Old area = Add<TriggerActionScript_Old>(talk);
        area.ConversationText = ui.transform.Find("ConversationText").GetComponent<Text>();
        area.ConversationLines = new[] { "Over here! Keep your voice down.", "They took the bridge this morning.", "Find a car and get to the home base." };

        Add<CaptureScreen>(Root("CaptureScreen"));
        GameObject props = Root("Props");
        // DisableAllMeshes gets three MeshRenderer children to act on.
        Add<DisableAllMeshes>(props);
        for (int i = 1; i <= 3; i++)
        {
            Make<MeshRenderer>("PropMesh" + i, props);
        }
        // The destroyer trigger stands at x 20 and the van's plain collider at x 25.
        GameObject destroyer = Root("VanDestroyer", 20, 0, 0);
        Trigger<BoxCollider>(destroyer);
        Add<DestroyObjectCollision>(destroyer);
        Add<BoxCollider>(Root("Van", 25, 0, 0));
    }

    static PlayerWeaponScript[] Weapons(string holderName, GameObject player, string[] names, int[] rounds, PlayerWeaponScript.WeaponType type, int firstId)
    {
        GameObject holder = Go(holderName, player);
        PlayerWeaponScript[] weapons = new PlayerWeaponScript[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Each weapon object starts hidden under its holder.
            PlayerWeaponScript w = weapons[i] = Make<PlayerWeaponScript>(names[i], holder, false);
            bool gun = type == PlayerWeaponScript.WeaponType.RangedWeapon;
            w.W_Type = type;
            w.W_Name = names[i];
            w.W_Description = (gun ? "A gun: " : "A throwing weapon: ") + names[i] + ".";
            w.W_Icon = new Sprite(names[i] + "Icon");
            w.UIButtonSprite = new Sprite(names[i] + "Button");
            w.A_ID = firstId + i;
            w.A_Name = names[i] + (gun ? " Rounds" : " Pack");
            w.A_Description = "Crafted from " + (i == 2 ? "gunpowder" : "metal") + ".";
            w.A_Icon = new Sprite(w.A_Name + " Icon");
            w.maxRounds = rounds[i];
            w.roundLeft = rounds[i];
            // Guns deal 25+10i, from 25 for Pistol to 55 for SMG, and every thrown weapon deals
            // 40.
            w.damage = gun ? 25f + 10f * i : 40f;
            w.WeaponShootAnim_ID = i + 1;
            w.ThrowAnim_ID = i + 1;
            // Slot 2 (Shotgun or Grenade) uses resource 6, Gunpowder, and the others use 2, Metal.
            // This matches the "Crafted from" text above.
            w.A_ResourceID = i == 2 ? 6 : 2;
            w.A_ResourceCost = 1;
            // Half the magazine with integer division, and never below 1. Pistol 12 gives 6,
            // Shotgun 8 gives 4, Grenade 3 gives 1.
            w.A_RoundsMade = Math.Max(1, rounds[i] / 2);
        }
        return weapons;
    }

    static void Resource(string name, ResourceCollectionItem.CollectionItemType type, float x, float y, float z, params (CollectResource.CollectedResourceType type, int id, int value)[] collect)
    {
        GameObject go = Root(name, x, y, z);
        Trigger<BoxCollider>(go);
        Add<AudioSource>(go);
        ResourceCollectionItem item = Add<ResourceCollectionItem>(go);
        item.ResourceType = type;
        // Each tuple becomes one CollectResource, in the order given.
        item.ResourceToCollect = collect.Select(c => new CollectResource { RCI_CRType = c.type, RCI_ID = c.id, RCI_IncrementValue = c.value }).ToList();
        item.ResourceHealth = 20;
        item.DamageAmount = 10;
        item.ObjectDisableTime = 2f;
        item.HitAudio = new[] { Clip(name + "Hit", 0.5f) };
        item.FinalHitAudio = Clip(name + "FinalHit", 1f);
        item.HitParticle = Make<ParticleSystem>("HitParticle", go);
        item.FinalHitParticle = Make<ParticleSystem>("FinalHitParticle", go);
        // On collection, the "_Collected" child, which starts hidden, is enabled and the "_Marker"
        // child, which starts shown, is disabled.
        item.enableObject = new[] { Go(name + "_Collected", go, false) };
        item.enableAfter = new[] { ResourceCollectionItem.EnableAfter.ThisObjectCollected };
        item.disableobject = new[] { Go(name + "_Marker", go) };
        item.disableAfter = new[] { ResourceCollectionItem.DisableAfter.ThisObjectCollected };
    }

    static void BuildMenu()
    {
        GameObject root = Root("MainMenuController");
        MainMenuController mmc = Add<MainMenuController>(root);
        GameObject panel = mmc.LevelSelectPanel = Go("LevelSelectPanel", root, false);
        CharacterSelect cs = Make<CharacterSelect>("CharacterSelect", panel);
        cs.MMC = mmc;
        // The mask 1 << 8 selects layer 8 only. The characters below are put on that same layer.
        cs.InteractiveLayers = 1 << 8;
        cs.CS_Camera = Go("CS_Camera", cs.gameObject);
        Add<Camera>(cs.CS_Camera).orthographicSize = 5f;
        cs.CS_Camera.transform.position = new Vector3(0, 0, -10);
        cs.Characters = new CharacterSelectLock[4];
        GameObject[] glows = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            char letter = "ABCD"[i];
            GameObject c = Go("_Character" + letter, cs.gameObject);
            c.layer = 8;
            // The four characters stand at x -6, -2, 2 and 6. Each starts locked with its collider
            // disabled.
            c.transform.position = new Vector3(-6f + 4f * i, 0, 0);
            Add<BoxCollider>(c).enabled = false;
            CharacterSelectLock lk = cs.Characters[i] = Add<CharacterSelectLock>(c);
            lk.CharacterID = i;
            lk.isPlayerLocked = true;
            lk.CageObject = Go("Cage" + letter, c);
            // A disabled tween on each cage would lift it to local (0, 3, 0).
            TweenPosition open = Add<TweenPosition>(lk.CageObject);
            open.enabled = false;
            open.to = new Vector3(0, 3, 0);
            // The glow objects start hidden and are handed to the four named glow fields in A to D
            // order.
            glows[i] = Go("Character" + letter + "_Glow", cs.gameObject, false);
        }
        cs.CharacterA_Glow = glows[0];
        cs.CharacterB_Glow = glows[1];
        cs.CharacterC_Glow = glows[2];
        cs.CharacterD_Glow = glows[3];
    }

    #endregion
}
