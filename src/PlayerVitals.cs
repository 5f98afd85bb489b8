using UnityEngine;
using System.Xml;
using Invector;
using UnityEngine.UI;

public class PlayerVitals : MonoBehaviour
{
    public GameManager GM;
    public InventoryManager IM;

    // Calculating the Overall Health Controll of the Player
    public vCharacter vCScript;

    public int CurrentHealthLevel; // UI-purpose only; not gameplay related
    public int HealthFallRate;
    private float HealthFallTime;

    //Calculating the Hunger Status of the Player
    public float CurrentHungerLevel;
    public int MaxHunger = 100;
    public int HungerFallRate;

    // Calculating the Thirst Status of the Player
    public float CurrentThirstLevel;
    public int MaxThirst = 100;
    public int ThirstFallRate;

    void Update()
    {
        HealthController();

        ThirstController();

        HungerController();

        UpdateInventoryStats();
    }

    //Checking Player Health Status (When Hunger/Thirst are at 0)
    void HealthController()
    {
        if (HealthFallTime <= 0)
        {
            if (CurrentHungerLevel <= 0f && CurrentThirstLevel <= 0f)
            {
                GM.PlayerHealthDamage(1);
                HealthFallTime = 10;
            }
            else if (CurrentHungerLevel <= 0f || CurrentThirstLevel <= 0f)
            {
                GM.PlayerHealthDamage(1);
                HealthFallTime = 12;
            }
        }

        HealthFallTime -= Time.deltaTime;
    }

    //Controls the Hunger Status of the Player: as time passes by, it decreases to indicate hunger in player.
    void HungerController()
    {
        if (CurrentHungerLevel > 0)
        {
            CurrentHungerLevel -= (Time.deltaTime / HungerFallRate);
        }
        else if (CurrentHungerLevel <= 0)
        {
            CurrentHungerLevel = 0;
        }
        else if (CurrentHungerLevel >= MaxHunger)
        {
            CurrentHungerLevel = MaxHunger;
        }
    }


    //Controls the Thirst Status of the Player: as time passes by, it decreases to indicate thirst in player.
    void ThirstController()
    {
        if (CurrentThirstLevel > 0)
        {
            CurrentThirstLevel -= (Time.deltaTime / ThirstFallRate);
        }
        else if (CurrentThirstLevel <= 0)
        {
            CurrentThirstLevel = 0;
        }
        else if (CurrentThirstLevel >= MaxThirst)
        {
            CurrentThirstLevel = MaxThirst;
        }
    }

    public void UpdateInventoryStats() {

        CurrentHealthLevel = (int)vCScript.currentHealth;

        // Updates Health Display to UI
        IM.PlayerHealthValue.text = CurrentHealthLevel + "%";
        IM.PlayerHealthBar.fillAmount = CurrentHealthLevel * 0.01f;

        // Updates Hunger Display to UI

        IM.HungerPercentage.text = Mathf.RoundToInt(CurrentHungerLevel) + "%";
        IM.HungerSliderImage.fillAmount = CurrentHungerLevel * 0.01f;

        // Updates Thirst Display to UI

        IM.ThirstPercentage.text = Mathf.RoundToInt(CurrentThirstLevel)  + "%";
        IM.ThirstSliderImage.fillAmount = CurrentThirstLevel * 0.01f;
    }

    //Sets the player's vitals when a consumable is used.
    public void SetPlayerVitals(int HealthValue, int HungerValue, int ThirstValue, int _ID) {

        bool Consumed = false; // One item is used, however many vitals it restores.

        if (GM.vCScript.currentHealth > 0 && GM.vCScript.currentHealth < GM.vCScript.maxHealth)
        {
            GM.vCScript.currentHealth = Mathf.Min(GM.vCScript.currentHealth + HealthValue, GM.vCScript.maxHealth);
                vHUDController.instance.Health_Filler.fillAmount = GM.vCScript.currentHealth / 100;
            Consumed = true;
        }
        else {
            IM.WarningPanel.ResetFadeOut("Health is currently full.");
        }

        if (CurrentHungerLevel >= 0 && CurrentHungerLevel <= (MaxHunger - 5))
        {
            CurrentHungerLevel += HungerValue;

            if (CurrentHungerLevel > MaxHunger)
            {
                CurrentHungerLevel = MaxHunger;
            }

            Consumed = true;
        }
        else
        {
            IM.WarningPanel.ResetFadeOut("Player is not hungry.");
        }

        if (CurrentThirstLevel >= 0 && CurrentThirstLevel <= (MaxThirst - 5))
        {
            CurrentThirstLevel += ThirstValue;

            if (CurrentThirstLevel > MaxThirst)
            {
                CurrentThirstLevel = MaxThirst;
            }

            Consumed = true;
        }
        else
        {
            IM.WarningPanel.ResetFadeOut("Player is not thirsty.");
        }

        if (Consumed)
        {
            IM.DecreaseResourceAmount(_ID, 1, CollectResource.CollectedResourceType.ConsumableItem);
        }
    }

    // Resets the Player's Vital status (Health, Hunger, and Thirst) to 100 when a new game is initiated.
    public void ResetPlayerVitals() {

        GM.vCScript.currentHealth = 100f;
        vHUDController.instance.Health_Filler.fillAmount = GM.vCScript.currentHealth / 100;

        CurrentHungerLevel = 100f;
        CurrentThirstLevel = 100f;

        UpdateInventoryStats();
    }

    public void Save(XmlDocument d, XmlElement parent)
    {
        XmlElement healthElement = d.CreateElement("HealthValue");
        healthElement.SetAttribute("value", vCScript.currentHealth.ToString());
        parent.AppendChild(healthElement);
        XmlElement hungerElement = d.CreateElement("HungerValue");
        hungerElement.SetAttribute("value", CurrentHungerLevel.ToString());
        parent.AppendChild(hungerElement);
        XmlElement thirstElement = d.CreateElement("ThirstValue");
        thirstElement.SetAttribute("value", CurrentThirstLevel.ToString());
        parent.AppendChild(thirstElement);
    }

    public void Load(XmlElement ele)
    {
        foreach (XmlElement ele1 in ele.ChildNodes)
        {
            if (ele1.Name == "HealthValue")
            {
                vCScript.currentHealth = float.Parse(ele1.GetAttribute("value"));
            }
            if (ele1.Name == "HungerValue")
            {
                CurrentHungerLevel = float.Parse(ele1.GetAttribute("value"));
            }
            if (ele1.Name == "ThirstValue")
            {
                CurrentThirstLevel = float.Parse(ele1.GetAttribute("value"));
            }
        }

        UpdateInventoryStats();
    }
}
