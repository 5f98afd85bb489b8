/*
 * Keeps one environment manager alive across scene loads; it shows a single environment at a time
 * and can switch on every upgrade collider.
 */
using UnityEngine;

public class EnvironmentManager : MonoBehaviour
{
    public static EnvironmentManager UniversalEnvironment;

    public int CurrentEnvironmentID;
    public HomebaseManager HBM;
    public GameObject[] Environments;
    public Collider[] UpgradeColliders;

    void Awake()
    {
        // Any later copy destroys itself, so the first instance stays the shared one until
        // DestroyEnvironmentManager clears it.
        if (UniversalEnvironment)
        {
            Destroy(gameObject);
            return;
        }

        UniversalEnvironment = this;
        DontDestroyOnLoad(gameObject);
    }

    public void EnableEnvironment(int id)
    {
        // Only the entry at index id stays active; an id outside the array hides every
        // environment.
        for (int i = 0; i < Environments.Length; i++)
        {
            Environments[i].SetActive(i == id);
        }
    }

    public void EnableUpgradeColliders()
    {
        for (int i = 0; i < UpgradeColliders.Length; i++)
        {
            UpgradeColliders[i].enabled = true;
        }
    }

    public void DestroyEnvironmentManager()
    {
        UniversalEnvironment = null;
        Destroy(gameObject);
    }
}
