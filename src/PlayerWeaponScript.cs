/*
 * Describes a ranged or throwable weapon and its ammo: each shot or throw spends one round,
 * updates the matching UI count, asks IM to lower the ammo amount by one and damages the player's
 * current fire target. CraftAmmo trades resources for rounds using the recipe fields, and
 * unlocking passes the weapon id to IM.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerWeaponScript : MonoBehaviour
{
    public enum WeaponType { RangedWeapon, ThrowableWeapon }
    public WeaponType W_Type;

    public int W_ID;
    public string W_Name;
    public string W_Description;
    public Sprite W_Icon;

    public int A_ID;
    public string A_Name;
    public string A_Description;
    public Sprite A_Icon;

    public bool isAvailable;
    public int roundLeft;
    public int maxRounds;
    public Sprite UIButtonSprite;

    public int WeaponShootAnim_ID;
    public int ThrowAnim_ID;
    public float damage;

    [Header("==== Ammo Recipe ====")]
    public int A_ResourceID;
    public int A_ResourceCost;
    public int A_RoundsMade;

    public void Fire()
    {
        SpendRound(SurvivalStatusManager.UniversalInstance.CurrentGameManager.uicontroller.gunAmmo_Count_UI);
    }

    public void ThrowBladeAttack(float distance)
    {
        SpendRound(SurvivalStatusManager.UniversalInstance.CurrentGameManager.uicontroller.throw_Count_UI);
    }

    void SpendRound(Text countText)
    {
        // With no rounds left the call does nothing: the count does not change and nothing is
        // damaged.
        if (roundLeft > 0)
        {
            GameManager gm = SurvivalStatusManager.UniversalInstance.CurrentGameManager;
            roundLeft--;
            countText.text = roundLeft.ToString();
            SurvivalStatusManager.UniversalInstance.IM.DecreaseResourceAmount(A_ID, 1, CollectResource.CollectedResourceType.AmmoItem);
            // The round is spent even when there is no target, and the target must carry a
            // HealthManager.
            if (gm.PS.currentFireTarget)
            {
                gm.PS.currentFireTarget.GetComponent<HealthManager>().TakeDamage(damage);
            }
        }
    }

    public void CraftAmmo()
    {
        InventoryManager IM = SurvivalStatusManager.UniversalInstance.IM;
        // Example: with A_ResourceCost 3 and A_RoundsMade 5, holding 7 resources leaves 4 and adds
        // 5 rounds, while holding 2 changes nothing.
        if (IM.backPackResources[A_ResourceID].ResouceQuantity >= A_ResourceCost)
        {
            IM.DecreaseResourceAmount(A_ResourceID, A_ResourceCost);
            IM.IncreaseAmmoAmount(A_ID, A_RoundsMade);
        }
    }

    public void UnlockThisWeapon()
    {
        isAvailable = true;
        SurvivalStatusManager.UniversalInstance.IM.UnlockWeapon(W_ID);
    }
}
