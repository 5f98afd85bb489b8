/*
 * Holds the shop footer's text field for the currency amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUI_Root : MonoBehaviour
{
    public Text Footer_CurrencyAmount;
}
