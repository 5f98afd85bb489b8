// Stand-in for the minimap asset's GUI manager: it draws nothing; the game only turns it on and off.
using UnityEngine;

public class GUIManager : MonoBehaviour
{
}
