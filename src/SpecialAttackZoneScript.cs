/*
 * Tracks what enters the special attack zone: an object with a HealthManager becomes the target,
 * and otherwise one with a Rigidbody becomes the dynamic object and allows picking.
 */
using UnityEngine;

public class SpecialAttackZoneScript : MonoBehaviour
{
    public enum InteractionType { None, allowPick }
    public InteractionType interactionType;

    public GameObject currentTarget;
    public GameObject currentTarget_Dynamic;

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<HealthManager>())
        {
            currentTarget = other.gameObject;
        }
        else if (other.GetComponent<Rigidbody>())
        {
            currentTarget_Dynamic = other.gameObject;
            interactionType = InteractionType.allowPick;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == currentTarget)
        {
            currentTarget = null;
        }
        else if (other.gameObject == currentTarget_Dynamic)
        {
            // The dynamic reference stays set after the object leaves; only picking is turned off,
            // and the next object to enter replaces the reference.
            interactionType = InteractionType.None;
        }
    }
}
