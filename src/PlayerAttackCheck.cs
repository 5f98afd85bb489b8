/*
 * Acts as a melee weapon's hit trigger: while the player is mid-swing, a touched collider is hit
 * as a resource or, failing that, damaged through its HealthManager. Unlocking marks the weapon
 * available and passes its id to IM.UnlockWeapon.
 */
using UnityEngine;

public class PlayerAttackCheck : MonoBehaviour
{
    public enum HittingObject { specialMelee, PunchMelee }
    public HittingObject hittingObject;

    public enum WeaponDamageType { None, Axe, PickAxe }
    public WeaponDamageType damageType;

    public int W_ID;
    public string W_Name;
    public string W_Description;
    public Sprite W_Icon;
    public bool isAvailable;
    public Sprite UIButtonSprite;
    public int MeleeAttack_ID;
    public float damage;

    public void UnlockThisWeapon()
    {
        isAvailable = true;
        SurvivalStatusManager.UniversalInstance.IM.UnlockWeapon(W_ID);
    }

    void OnTriggerEnter(Collider other)
    {
        // Contact outside a swing does nothing.
        if (SurvivalStatusManager.UniversalInstance.CurrentGameManager.PS.meleeHitting)
        {
            // Resources take priority, so an object that has both components is only hit as a
            // resource.
            if (other.GetComponent<ResourceCollectionItem>())
            {
                other.GetComponent<ResourceCollectionItem>().ApplyHitDamage(transform, damageType);
            }
            else if (other.GetComponent<HealthManager>())
            {
                other.GetComponent<HealthManager>().TakeDamage(damage);
            }
        }
    }
}
