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

	public void Save(XmlDocument d, XmlElement parent)
	{
		XmlElement element = d.CreateElement("Consumable");
		element.SetAttribute("id", C_ID.ToString());
		element.SetAttribute("name", "" + C_Name);
		element.SetAttribute("type", c_Type.ToString());
		element.SetAttribute("description", "" + C_Description);
		element.SetAttribute("quantity", C_Quanity.ToString());
		
		XmlElement element3 = d.CreateElement("Effect");
		element3.SetAttribute("name", "Health");
		element3.SetAttribute("amount",HealthIncreaseValue.ToString());
		element.AppendChild(element3);

		XmlElement element4 = d.CreateElement("Effect");
		element4.SetAttribute("name", "Hunger");
		element4.SetAttribute("amount",HungerDecreaseValue.ToString());
		element.AppendChild(element4);

		XmlElement element5 = d.CreateElement("Effect");
		element5.SetAttribute("name", "Thirst");
		element5.SetAttribute("amount",ThirstDecreaseValue.ToString());
		element.AppendChild(element5);


		parent.AppendChild(element);
	}
}
