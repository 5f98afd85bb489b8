/*
 * Subtracts damage from health; the hit that reaches zero clamps health to zero, marks any
 * attached enemy dead and reports one kill, and any hits after that are ignored.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour
{
    public float health;

    public void TakeDamage(float amount)
    {
        if (health <= 0)
        {
            return;
        }

        health -= amount;
        if (health <= 0)
        {
            health = 0;
            if (GetComponent<EnemyAI_Alternate>())
            {
                GetComponent<EnemyAI_Alternate>().isDead = true;
            }
            SurvivalStatusManager.UniversalInstance.CurrentGameManager.EnemyKilled();
        }
    }
}
