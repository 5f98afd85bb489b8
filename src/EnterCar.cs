/*
 * Switches between walking and driving through the GameManager found at Start: entering hides the
 * player, its camera and the foot controls and shows the car camera and car controls, and exiting
 * reverses this.
 */
using UnityEngine;

public class EnterCar : MonoBehaviour
{
    public bool isLocked;

    private GameManager gm;

    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void EnterExitCar(bool enter)
    {
        gm.player.SetActive(!enter);
        gm.player_Cam.GetComponent<Camera>().enabled = !enter;
        gm.car_Cam.GetComponent<Camera>().enabled = enter;

        gm.uicontroller.controls.SetActive(!enter);
        gm.uicontroller.vehicleControls.SetActive(enter);
        gm.uicontroller.EnterCarDoor_UI.SetActive(!enter);
        gm.uicontroller.ExitCarDoor_UI.SetActive(enter);
    }
}
