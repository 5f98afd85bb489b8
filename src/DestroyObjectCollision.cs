/*
 * Destroys an entering object named Van, then disables this object's collider so later entries
 * stop triggering.
 */
using UnityEngine;

public class DestroyObjectCollision : MonoBehaviour
{
    void Start()
    {

    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "Van")
        {
            Destroy(col.gameObject);
            this.gameObject.GetComponent<Collider>().enabled = false;
        }
    }
}
