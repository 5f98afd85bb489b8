/*
 * Holds one ammo stack's id, name, description, icon and count, and writes only the id and count
 * as an Ammo XML element under the given parent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

[System.Serializable]
public class BackPackItemAmmo
{
	[HideInInspector]
	public int A_ID;

	public string A_Name;

	public string A_Description;

	[HideInInspector]
    public Sprite A_Icon;

	public int A_CurrentAmmo;

	public void Save(XmlDocument d, XmlElement parent)
	{
		XmlElement element = d.CreateElement("Ammo");
		element.SetAttribute("id", A_ID.ToString());
		element.SetAttribute("amount", A_CurrentAmmo.ToString());
		parent.AppendChild(element);
	}

    
}
