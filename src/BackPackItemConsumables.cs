/*
 * Describes one consumable: its id, category, text, quantity and the amounts it changes health,
 * hunger and thirst by. It can write itself as a Consumable XML element.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

[System.Serializable]
public class BackPackItemConsumables
{
	[HideInInspector]
	public int C_ID;

	public enum C_Type
	{
		Drink,
		Food,
		Medicine
	};

	public C_Type c_Type;

	public string C_Name;

	public string C_Description;

	[HideInInspector]
	public int C_Quanity;

	[Header("========== Consumable Effects ==========")]
	public int HealthIncreaseValue;
	public int HungerDecreaseValue;
	public int ThirstDecreaseValue;

	[HideInInspector]
	public Sprite C_Icon;

	/// <summary>
	/// Writes the consumable's attributes, then one Effect child each for Health, Hunger and
	/// Thirst, in that order. The "" prefix turns a null name or description into an empty string.
	/// InventoryManager's loader reads back only id and quantity.
	/// </summary>
	public void Save(XmlDocument d, XmlElement parent)
	{
		XmlElement element = d.CreateElement("Consumable");
		element.SetAttribute("id", C_ID.ToString());
		element.SetAttribute("name", "" + C_Name);
		element.SetAttribute("type", c_Type.ToString());
		element.SetAttribute("description", "" + C_Description);
		element.SetAttribute("quantity", C_Quanity.ToString());
		
		XmlElement healthEffect = d.CreateElement("Effect");
		healthEffect.SetAttribute("name", "Health");
		healthEffect.SetAttribute("amount",HealthIncreaseValue.ToString());
		element.AppendChild(healthEffect);

		XmlElement hungerEffect = d.CreateElement("Effect");
		hungerEffect.SetAttribute("name", "Hunger");
		hungerEffect.SetAttribute("amount",HungerDecreaseValue.ToString());
		element.AppendChild(hungerEffect);

		XmlElement thirstEffect = d.CreateElement("Effect");
		thirstEffect.SetAttribute("name", "Thirst");
		thirstEffect.SetAttribute("amount",ThirstDecreaseValue.ToString());
		element.AppendChild(thirstEffect);


		parent.AppendChild(element);
	}
}
