/*
 * Keeps the player's enemiesInSight list in step with this trigger: the enemy is added once when
 * the player enters and removed when the player leaves.
 */
using UnityEngine;

public class EnemyAI_Alternate : MonoBehaviour
{
    public bool isDead;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !other.GetComponent<PlayerScript>().enemiesInSight.Contains(gameObject))
        {
            other.GetComponent<PlayerScript>().enemiesInSight.Add(gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<PlayerScript>().enemiesInSight.Remove(gameObject);
        }
    }
}
