/*
 * Tracks a weapon entry's id, unlock state and equipped flag, and saves the id and unlock state as
 * a Weapon XML element.
 */
using UnityEngine;
using System.Xml;
using UnityEngine.UI;

[System.Serializable]
public class BackPackItemWeapons
{
	[HideInInspector]
	public int W_ID;

	public bool W_isUnlocked;

	public bool W_isEquipped;

	public void Save(XmlDocument d, XmlElement parent)
	{
		XmlElement element = d.CreateElement("Weapon");
		element.SetAttribute("id", W_ID.ToString());
		element.SetAttribute("unlocked", W_isUnlocked.ToString());
		parent.AppendChild(element);
	}

}
