using UnityEngine;

public class CarStop : MonoBehaviour
{
    public GameObject carDoorButton;    //Reference script

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("PlayerCar"))
        {
            carDoorButton.SetActive(true);                      //Activate the car enter/exit button                
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("PlayerCar"))
        {
            carDoorButton.SetActive(false);                         //Deactivate the car enter/exit button
        }
    }
}
