/*
 * Lets the player pick one of four characters by clicking them in a 3D scene and keeps the choice
 * in a static index. On enable it hides every glow and asks each lock to unlock itself against the
 * menu controller's level count. Each frame, a left-button release casts a ray from the select
 * camera, and the name of the hit collider decides which glow lights and what index is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelect : MonoBehaviour
{
    public MainMenuController MMC;
    public LayerMask InteractiveLayers;
    public GameObject CS_Camera;
    /// <summary>
    /// Static, so the value persists after this component is gone; GameManager.Start reads it to
    /// choose which character mesh and hair prop stay active. Values 0 to 3 match collider names
    /// _CharacterA to _CharacterD.
    /// </summary>
    public static int SelectedCharacterIndex = 0;
    public CharacterSelectLock[] Characters;

    public GameObject CharacterA_Glow;
    public GameObject CharacterB_Glow;
    public GameObject CharacterC_Glow;
    public GameObject CharacterD_Glow;

    void OnEnable()
    {
        CharacterA_Glow.SetActive(false);
        CharacterB_Glow.SetActive(false);
        CharacterC_Glow.SetActive(false);
        CharacterD_Glow.SetActive(false);

        for (int i = 0; i < Characters.Length; i++)
        {
            Characters[i].UnlockCharacter(MMC.LevelsUnlocked);
        }
    }

	void Update ()
    {
        if(Input.GetMouseButtonUp(0))
        {
            Ray ray = CS_Camera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Only colliders on InteractiveLayers within 100 units count; a miss or an unmatched
            // name keeps the previous selection and glow.
            if(Physics.Raycast(ray,out hit,100f,InteractiveLayers))
            {
                if(hit.collider.name=="_CharacterA")
                {
                    SelectCharacterA();
                    SelectedCharacterIndex = 0;
                }
                else if(hit.collider.name=="_CharacterB")
                {
                    SelectCharacterB();
                    SelectedCharacterIndex = 1;
                }
                else if (hit.collider.name == "_CharacterC")
                {
                    SelectCharacterC();
                    SelectedCharacterIndex = 2;
                }
                else if (hit.collider.name == "_CharacterD")
                {
                    SelectCharacterD();
                    SelectedCharacterIndex = 3;
                }
            }
        }
	}


    void SelectCharacterA()
    {
        CharacterA_Glow.SetActive(true);
        CharacterB_Glow.SetActive(false);
        CharacterC_Glow.SetActive(false);
        CharacterD_Glow.SetActive(false);
        
    }
    void SelectCharacterB()
    {
        CharacterA_Glow.SetActive(false);
        CharacterB_Glow.SetActive(true);
        CharacterC_Glow.SetActive(false);
        CharacterD_Glow.SetActive(false);
       
    }
    void SelectCharacterC()
    {
        CharacterA_Glow.SetActive(false);
        CharacterB_Glow.SetActive(false);
        CharacterC_Glow.SetActive(true);
        CharacterD_Glow.SetActive(false);
       
    }
    void SelectCharacterD()
    {
        CharacterA_Glow.SetActive(false);
        CharacterB_Glow.SetActive(false);
        CharacterC_Glow.SetActive(false);
        CharacterD_Glow.SetActive(true);
    }
}
