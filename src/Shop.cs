/*
 * Plain serializable record holding a shop type name and its tab count.
 */
using UnityEngine;

[System.Serializable]
public class Shop
{
    public string ShopTypeName;
    public int NumberOfShopTabs;
}
