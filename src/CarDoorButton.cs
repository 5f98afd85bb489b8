using UnityEngine;

public class CarDoorButton : MonoBehaviour
{

    public GameObject currentCar;           //Which car?

    private GameManager gm;                 //Game manager reference

    // Use this for initialization
    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    //This function is called by other objects for entering and exiting the cars
    public void enterexit(bool val)
    {
		//hack for exit car, since it is not set
		if (val)
		{
			gm.currentCar = currentCar;
			currentCar.transform.parent.GetComponent<AudioSource>().Play();
		}
		else if (!val)
		{
			currentCar = gm.currentCar;
		}

        currentCar.GetComponent<EnterCar>().EnterExitCar(val);
        
    }

    //This function is called by other objects for unlocking the cars
    public void PickCarLock()
    {
        if (gm.lockpickCount > 0)
        {
            gm.RemoveLockPick(1);
            currentCar.GetComponent<EnterCar>().isLocked = false;            
            currentCar.GetComponent<AudioSource>().Play();
            gm.uicontroller.LockPick_UI.SetActive(false);
            gm.uicontroller.EnterCarDoor_UI.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
    }
}
