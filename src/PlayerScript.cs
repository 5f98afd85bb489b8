/*
 * Runs the player's combat and interaction layer on top of the top-down controller held in vtdc.
 * It cycles through melee, ranged and throwable weapon sets and switches the matching UI buttons,
 * turns ranged fire toward the nearest living enemy in sight, and runs timed takedowns on the
 * special-attack zone's current target. It also handles carrying crates, blending the swim
 * animation in water and recording trigger areas. Start must run first because it caches the
 * components and scene objects that most methods dereference. Attack starts lock left-stick input
 * and use Invoke to schedule their own end method, which gives input back; equipping a melee
 * weapon clears the ranged one, and the reverse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Invector.CharacterController;
using Invector;
using UnityStandardAssets.Characters.ThirdPerson;


/// <summary>
/// Expects a vTopDownController, an AudioSource and an Animator on the same GameObject, and scene
/// objects named "UIController" and "GameManager".
/// </summary>
public class PlayerScript : MonoBehaviour {

    /// <summary>
    /// Start reassigns this from the same GameObject, so any value set in the Inspector is
    /// overwritten.
    /// </summary>
    public vTopDownController vtdc;

    public bool isGunEquipped;
    /// <summary>
    /// Set by Firing and cleared by StopFiring; while true, FixedUpdate rescans targets on every
    /// physics step.
    /// </summary>
    public bool isFiring;

	/// <summary>
	/// Player Weapon Meshes
	/// </summary>

	public PlayerAttackCheck currentMeleeWeapon;
	/// <summary>
	/// Null means no ranged weapon is selected; Firing and WeaponFire do nothing in that case.
	/// </summary>
	public PlayerWeaponScript currentRangedWeapon;
    public PlayerWeaponScript currentThrowWeapon;
    /// <summary>
    /// Supplies currentTarget for takedowns, currentTarget_Dynamic for crates, and interactionType
    /// for the action button.
    /// </summary>
    public SpecialAttackZoneScript saz;

	/// <summary>
	/// Guards SetMeleeHittingTrue/False so each trail toggle runs once per swing; MeleeAttack_End
	/// also resets it.
	/// </summary>
	public bool meleeHitting;

    /// <summary>
    /// Set only by ThrowBladesFire and cleared by ThrowWeaponAttack_End; it blocks new throws and
    /// SpecialMeleeAttack.
    /// </summary>
    public bool isAttacking;

	public GameObject Attack_Button;
	public GameObject SpecialAttack_Button;
	public GameObject CrouchButton;
	public GameObject switchMelee;

    public GameObject FireGun_Butt;

    public GameObject MeleeAttack_Butt;
    public GameObject ThrowAttack_Butt;

    public PlayerAttackCheck[] MeleeWeaponMeshes;
	public PlayerWeaponScript[] RangedWeaponMeshes;
	public PlayerWeaponScript[] ThrowWeaponPrefabs;


    /// <summary>
    /// The three indices are one-based: 0 means nothing selected, and n means element n-1 is
    /// current. With 3 meshes, a call at index 3 takes the else branch and returns to 0, so each
    /// cycle passes through an empty state.
    /// </summary>
    public int currentMeleeIndex;
	public int currentRangedWeaponsIndex;
    public int currentThrowWeaponIndex;

    /// <summary>
    /// CheckDistance removes dead enemies from this list.
    /// </summary>
    public List<GameObject> enemiesInSight;
    public GameObject currentFireTarget;
    /// <summary>
    /// Upper bound for the nearest-enemy scan: enemies 100 units or farther never become a target.
    /// The value is reset to 100 after every scan.
    /// </summary>
    public float closestDistance = 100f;

    public WeaponState weaponState;

    public enum WeaponState
    {
        None,
        Melee
    }

    AudioSource audioSource;


    Animator animator;

	UIController uicontroller;
	GameManager gm;


    /// <summary>
    /// True while a crate is carried; it blocks Firing and MeleeAttack_Start.
    /// </summary>
    public bool inDynamicAction;

	// Use this for initialization
	void Start () {

        vtdc = GetComponent<vTopDownController>();

        audioSource = GetComponent<AudioSource>();
		animator = GetComponent<Animator> ();
		// GameObject.Find returns null when the name is missing, and the chained GetComponent then
		// throws.
		uicontroller = GameObject.Find ("UIController").GetComponent<UIController>();
		gm = GameObject.Find ("GameManager").GetComponent<GameManager>();


        _transform = transform;

        Cursor.visible = true;
	}

	/// <summary>
	/// When the player is dead and the takedown target is still alive, the target's animator
	/// cross-fades to "Alert" on every physics step. While firing, the target is rescanned so the
	/// player keeps facing the nearest enemy.
	/// </summary>
	void FixedUpdate() 
	{

        if (saz.currentTarget != null && vtdc.currentHealth <= 0 && saz.currentTarget.GetComponent <HealthManager>().health > 0)
        {
            saz.currentTarget.GetComponent<Animator>().CrossFade("Alert", .07f);
        }


        if (isFiring)
        {
            CheckDistance();
        }
       

	}


	/// <summary>
	/// Moves the index forward, then equips the weapon at that position if it is available. If it
	/// is unavailable, the method calls itself to try the next one; the depth is bounded because
	/// each call raises the index. Example: Length 3 with availability [yes, no, yes] at index 1
	/// goes to 2, skips, then goes to 3 and equips element 2. The next call finds 3 not below 3 and
	/// unequips everything.
	/// </summary>
	public void NextRangedWeapon()
	{
        if (currentRangedWeaponsIndex < RangedWeaponMeshes.Length)
        {
            currentRangedWeaponsIndex++;

            // availability check
            if (RangedWeaponMeshes[currentRangedWeaponsIndex - 1].isAvailable == true)
            {
                // if the gun mesh is not active already
                if (currentRangedWeapon != RangedWeaponMeshes[currentRangedWeaponsIndex - 1] || currentRangedWeapon == null)
                {
                    // All meshes are hidden first so only one ranged mesh is ever active.
                    foreach (PlayerWeaponScript rwm in RangedWeaponMeshes)
                    {
                        rwm.gameObject.SetActive(false);
                    }

                    // heyyy, deactivate the melee gun if you want to activate a ranged gun
                    if (currentMeleeWeapon)
                    {
                        currentMeleeWeapon.gameObject.SetActive(false);

                        MeleeAttack_Butt.SetActive(false);
                        Attack_Button.SetActive(true);

                        // Resetting the melee index makes the next NextMeleeWeapon start from the
                        // first mesh.
                        currentMeleeIndex = 0;
                        currentMeleeWeapon = null;

                    }

                    RangedWeaponMeshes[currentRangedWeaponsIndex - 1].gameObject.SetActive(true);
                    currentRangedWeapon = RangedWeaponMeshes[currentRangedWeaponsIndex - 1];

                    FireGun_Butt.GetComponent<Button>().interactable = true;

                    // The ammo label shows the new weapon's roundLeft.
                    uicontroller.gunAmmo_Count_UI.text = RangedWeaponMeshes[currentRangedWeaponsIndex - 1].roundLeft.ToString();
                }
            }


            else
            {
                NextRangedWeapon();
            }
        }
        else
        {
       
            foreach (PlayerWeaponScript rwm in RangedWeaponMeshes)
            {
                rwm.gameObject.SetActive(false);
            }


            // The generic attack button comes back only when no melee weapon holds the slot.
            if (!currentMeleeWeapon)
            {
                Attack_Button.SetActive(true);
            }


            FireGun_Butt.GetComponent<Button>().interactable = false;

            currentRangedWeapon = null;
            currentRangedWeaponsIndex = 0;
            // The label is reset by hand because no ranged weapon remains to read roundLeft from.
            uicontroller.gunAmmo_Count_UI.text = "0";

        }

	}

	// melee weapons

	public void NextMeleeWeapon()
	{


		// Same one-based cycle as NextRangedWeapon. Equipping a melee weapon hides the generic
		// attack button in favour of MeleeAttack_Butt and clears any ranged weapon and its ammo
		// label.
		if (currentMeleeIndex < MeleeWeaponMeshes.Length) {

			currentMeleeIndex++;

			// availability check
			if (MeleeWeaponMeshes [currentMeleeIndex - 1].isAvailable == true) {

			// if the gun mesh is not active already
			if (currentMeleeWeapon != MeleeWeaponMeshes [currentMeleeIndex - 1] || currentMeleeWeapon == null) {

				foreach (PlayerAttackCheck mwm in MeleeWeaponMeshes) {
						mwm.gameObject.SetActive (false);
				}

					
				Attack_Button.SetActive (false);

					// heyyy, deactivate the ranged gun if you want to activate a melee weapon
					if (currentRangedWeapon) {

						currentRangedWeapon.gameObject.SetActive (false);
                        FireGun_Butt.GetComponent<Button>().interactable = false;

                        currentRangedWeapon = null;
						currentRangedWeaponsIndex = 0;
                        uicontroller.gunAmmo_Count_UI.text = "0";
                    }


				MeleeWeaponMeshes [currentMeleeIndex - 1].gameObject.SetActive (true);
				MeleeAttack_Butt.SetActive (true);


				currentMeleeWeapon = MeleeWeaponMeshes [currentMeleeIndex - 1];


                    // The sprite is swapped only when the weapon has one; otherwise the button
                    // keeps the previous sprite.
                    if (currentMeleeWeapon.UIButtonSprite)
                    {
                        MeleeAttack_Butt.GetComponent<Image>().sprite = currentMeleeWeapon.UIButtonSprite;
                    }
			}

			} else {
				NextMeleeWeapon ();
			}

		}else {

			foreach (PlayerAttackCheck mwm in MeleeWeaponMeshes) {
				mwm.gameObject.SetActive (false);
			}

			Attack_Button.SetActive (true);
            MeleeAttack_Butt.SetActive(false);

            currentMeleeWeapon = null;
			currentMeleeIndex = 0;
		}


	}

    /// <summary>
    /// Same one-based cycle over throwables. It does not touch the melee or ranged slots, so a
    /// throwable can be held alongside either.
    /// </summary>
    public void NextThrowableWeapon()
    {


        if (currentThrowWeaponIndex < ThrowWeaponPrefabs.Length)
        {

            currentThrowWeaponIndex++;

            // availability check
            if (ThrowWeaponPrefabs[currentThrowWeaponIndex - 1].isAvailable == true)
            {

                // if the gun mesh is not active already
                if (currentThrowWeapon != ThrowWeaponPrefabs[currentThrowWeaponIndex - 1] || currentThrowWeapon == null)
                {

                    foreach (PlayerWeaponScript mwm in ThrowWeaponPrefabs)
                    {
                        mwm.gameObject.SetActive(false);
                    }


                    ThrowWeaponPrefabs[currentThrowWeaponIndex - 1].gameObject.SetActive(true);


                    currentThrowWeapon = ThrowWeaponPrefabs[currentThrowWeaponIndex - 1];

                    ThrowAttack_Butt.GetComponent<Button>().interactable = true;

                    uicontroller.throw_Count_UI.text = ThrowWeaponPrefabs[currentThrowWeaponIndex - 1].roundLeft.ToString();

                    if (currentThrowWeapon.UIButtonSprite)
                    {

                        ThrowAttack_Butt.GetComponent<Image>().sprite = currentThrowWeapon.UIButtonSprite;
                    }
                }

            }
            else
            {
                NextThrowableWeapon();
            }

        }
        else
        {

            foreach (PlayerWeaponScript mwm in ThrowWeaponPrefabs)
            {
                mwm.gameObject.SetActive(false);
            }

            ThrowAttack_Butt.GetComponent<Button>().interactable = false;

            // Without a fallback sprite on the UIController, the button keeps the last throwable's
            // sprite.
            if (uicontroller.NoThrowWeaponUIButtonImage)
            {
                ThrowAttack_Butt.GetComponent<Image>().sprite = uicontroller.NoThrowWeaponUIButtonImage;

            }

            uicontroller.throw_Count_UI.text = "0";


            currentThrowWeapon = null;
            currentThrowWeaponIndex = 0;
        }


    }




    /// <summary>
    /// Toggles gun mode by showing and hiding meshes and buttons only. Equipping shows
    /// RangedWeaponMeshes[0] whatever the ranged index is, hides every melee mesh and clears
    /// crouch. currentRangedWeapon and currentMeleeWeapon stay as they were. The array must hold at
    /// least one element or both branches throw.
    /// </summary>
    public void Equip_Unequip_Gun()
    {
        if (!isGunEquipped)
        {
            isGunEquipped = true;

              SpecialAttack_Button.SetActive (false);
			Attack_Button.SetActive (false);
			switchMelee.SetActive (false);

			for (int i = 0; i < MeleeWeaponMeshes.Length; i++) {
				MeleeWeaponMeshes [i].gameObject.SetActive (false);
			}

			MeleeAttack_Butt.SetActive (false);
            FireGun_Butt.SetActive(true);

            CrouchButton.SetActive(false);

            RangedWeaponMeshes[0].gameObject.SetActive(true);

            vtdc.crouch = false;
        }
        else if (isGunEquipped)
        {
            isGunEquipped = false;

            SpecialAttack_Button.SetActive (true);
            Attack_Button.SetActive(true);

            CrouchButton.SetActive(true);

			switchMelee.SetActive (true);

			// The melee meshes stay hidden until NextMeleeWeapon runs again, which then starts
			// from the first mesh.
			currentMeleeIndex = 0;

            FireGun_Butt.SetActive(false);

            RangedWeaponMeshes[0].gameObject.SetActive(false);
        }



    }

    /// <summary>
    /// Picks the nearest living enemy closer than closestDistance and turns the player toward it.
    /// Example: enemies at 12 and 8 units pick 12 first (12 &lt; 100), then 8 (8 &lt; 12).
    /// currentFireTarget is not cleared at the start, so a previous living target stays selected
    /// when no enemy scans under 100.
    /// </summary>
    public void CheckDistance()
    {
        // The loop runs over a copy because dead enemies are removed from the list inside it;
        // removing from a List while iterating it directly throws.
        foreach (GameObject enemy in enemiesInSight.ToArray())
        {
            // Every entry must carry EnemyAI_Alternate, or this throws.
            if (!enemy.GetComponent<EnemyAI_Alternate>().isDead)
            {
                float distance = Vector3.Distance(enemy.transform.position, _transform.position);

                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    currentFireTarget = enemy;
                }
            }
            else
            {
                // The dead enemy is dropped, and the target is cleared if it was this enemy, so
                // the player never turns toward a corpse.
                enemiesInSight.RemoveAt(enemiesInSight.IndexOf(enemy));
                if (currentFireTarget == enemy) currentFireTarget = null;
            }

        }

        if (currentFireTarget)
        {
            // The player's own height is used so that LookAt only changes yaw and the player never
            // tilts.
            _transform.LookAt(new Vector3(currentFireTarget.transform.position.x, _transform.position.y, currentFireTarget.transform.position.z));
        }

        closestDistance = 100f;

    }

    /// <summary>
    /// Does nothing while a crate is carried or without a ranged weapon. It passes the weapon's own
    /// shoot animation ID to the controller.
    /// </summary>
    public void Firing()
    {
        
        if (!inDynamicAction)
        {

            if (currentRangedWeapon)
            {
                isFiring = true;
                vtdc.SetFiringStart(currentRangedWeapon.WeaponShootAnim_ID);
            }




        }


    }


    public void StopFiring()
    {
        isFiring = false;
        closestDistance = 100f;
        currentFireTarget = null;
        vtdc.SetFiringStop();
        // The animator's WeaponShootID is reset to 0 here as well as through the controller's stop
        // call.
        animator.SetInteger("WeaponShootID", 0);


    }

    public void WeaponFire()
    {
        if (currentRangedWeapon)
        {
            currentRangedWeapon.Fire();
        }

    }

    #region Throw

    /// <summary>
    /// Throws at the distance of the current fire target, or 10 units when there is none.
    /// ThrowWeaponAttack_Start runs CheckDistance, so a target found there is used here. Setting
    /// isAttacking stops another throw until ThrowWeaponAttack_End.
    /// </summary>
    public void ThrowBladesFire()
    {


        if (currentThrowWeapon && !isAttacking)
        {
            isAttacking = true;

            if (currentFireTarget)
            {
                currentThrowWeapon.ThrowBladeAttack(Vector3.Distance(currentFireTarget.transform.position, _transform.position));
            }
            else
            {
                currentThrowWeapon.ThrowBladeAttack(10);
            }

        }
    }

    public void ThrowWeaponAttack_Start()
    {

        // A throw needs no attack in progress, a throwable selected and at least one round left.
        if ( !isAttacking && currentThrowWeapon && currentThrowWeapon.roundLeft > 0)
        {
            // Only starts from the base layer's "Free Movement" or "Free Crouch" states.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
            {
                vtdc.receiveLeftStickInput = false;

                vtdc.ThrowBladesAnimationStart(currentThrowWeapon.ThrowAnim_ID);

                CheckDistance();
                

                // The end is scheduled 2 seconds out as a fallback, so input comes back even if
                // nothing calls the end earlier.
                Invoke("ThrowWeaponAttack_End", 2);

            }
        }

    }

    public void ThrowWeaponAttack_End()
    {
        // Cancelling clears the pending Invoke, so an early call does not run the end a second
        // time later.
        CancelInvoke("ThrowWeaponAttack_End");

        isAttacking = false;
        vtdc.ThrowBladesAnimationEnd();
        vtdc.receiveLeftStickInput = true;
    }

    #endregion Throw

    #region SpecialAttack



    /// <summary>
    /// After facing the target, compares the two yaws. |DeltaAngle| &lt;= 90 means both point
    /// roughly the same way, so the target faces away and a knockout runs; otherwise the counter
    /// variant runs. Example: target yaw 10 and player yaw 350 give DeltaAngle -20, so abs 20 &lt;=
    /// 90 and the knockout runs.
    /// </summary>
    public void SpecialAttack()
    {
        if (vtdc.currentHealth > 0)
        {
            if (saz.currentTarget)
           {
                _transform.LookAt(saz.currentTarget.transform);
                if(Mathf.Abs(Mathf.DeltaAngle(saz.currentTarget.transform.localEulerAngles.y, _transform.localEulerAngles.y)) <= 90)
                {
                    KnockOutAttackStart();
                }
                else
                {
                    CounterKnockOutAttack();
                }

            }

        }


    }






    /// <summary>
    /// Needs a living target with HealthManager, NavMeshAgent and Animator, and the player in a
    /// free movement or crouch state. The two are turned to face each other, then the target is
    /// turned 180° so it faces away.
    /// </summary>
    public void KnockOutAttackStart()
    {
        if (saz.currentTarget != null && saz.currentTarget.GetComponent<HealthManager>().health > 0)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
            {
                vtdc.receiveLeftStickInput = false;

                _transform.LookAt(saz.currentTarget.transform);
                saz.currentTarget.transform.LookAt(_transform);

                saz.currentTarget.transform.localEulerAngles = new Vector3(saz.currentTarget.transform.localEulerAngles.x, saz.currentTarget.transform.localEulerAngles.y - 180f, saz.currentTarget.transform.localEulerAngles.z);

                if (saz.currentTarget.transform.Find("EnemyVision"))
                {
                    saz.currentTarget.transform.Find("EnemyVision").gameObject.SetActive(false);
                }


                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement"))
                {
                    // Moves the player forward by the horizontal gap minus 0.6, so it stops 0.6
                    // units short. Example: a gap of 2.1 moves it 1.5.
                    _transform.Translate(
                     0f, 0f,
                            Vector3.Distance(new Vector3(_transform.localPosition.x, 0, _transform.localPosition.z),
                                 new Vector3(saz.currentTarget.transform.localPosition.x, 0, saz.currentTarget.transform.localPosition.z)) - 0.6f);

                }

                else if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
                {
                    _transform.Translate(
                     0f, 0f,
                           Vector3.Distance(new Vector3(_transform.localPosition.x, 0, _transform.localPosition.z),
                                new Vector3(saz.currentTarget.transform.localPosition.x, 0, saz.currentTarget.transform.localPosition.z)) - 0.6f);
                }


                // The agent is stopped and the movement, collider and rigidbody components are
                // destroyed. Unity's Destroy takes effect at the end of the frame, and nothing
                // here restores them, so the target stays immobile after the end method.
                saz.currentTarget.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;


                Destroy(saz.currentTarget.GetComponent<AICharacterControl>());
                Destroy(saz.currentTarget.GetComponent<ThirdPersonCharacter>());

                Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
                Destroy(saz.currentTarget.GetComponent<Rigidbody>());




                // Root motion is turned off so the knockout animation cannot move the target off
                // the placed position.
                saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;

                saz.currentTarget.GetComponent<Animator>().Play("GetKnockOutAnim1");
               

                vtdc.SetKnockoutStart();
                // KnockOutAttackEnd gives input back after 5 seconds.
                Invoke("KnockOutAttackEnd", 5f);

            }
        }
    }

    /// <summary>
    /// Clearing saz.currentTarget means the next special attack needs the zone to supply a new
    /// target.
    /// </summary>
    public void KnockOutAttackEnd()
    {

        vtdc.SetKnockoutEnd();

        vtdc.receiveLeftStickInput = true;

        if (saz.currentTarget)
        {
          

            saz.currentTarget = null;
        }


    }


    /// <summary>
    /// Always forwards to variant 1; nothing in this class calls CounterKnockOutAttack2Start.
    /// </summary>
    public void CounterKnockOutAttack()
    {
            CounterKnockOutAttack1Start();
    }
	

	// this one is where the player is behind the enemy
	public void CounterKnockOutAttack1Start()
	{
		if (saz.currentTarget != null  && saz.currentTarget.GetComponent<HealthManager>().health  > 0)
		{
			if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
			{

                vtdc.receiveLeftStickInput = false;

                _transform.LookAt(saz.currentTarget.transform);
				saz.currentTarget.transform.LookAt(_transform);



				// After facing the player, the target is turned 30° back instead of 180°, so it is
				// left at an angle.
				saz.currentTarget.transform.localEulerAngles = new Vector3(saz.currentTarget.transform.localEulerAngles.x, saz.currentTarget.transform.localEulerAngles.y - 30f, saz.currentTarget.transform.localEulerAngles.z);

				if (saz.currentTarget.transform.Find("EnemyVision"))
				{
					saz.currentTarget.transform.Find("EnemyVision").gameObject.SetActive(false);
				}


				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement"))
				{
					// Uses the full 3D distance, unlike the knockout. The stop gap is 0.5932034
					// standing and 0.3 crouched.
					_transform.Translate(
						0f, 0f,
						Vector3.Distance(_transform.localPosition, saz.currentTarget.transform.localPosition) - 0.5932034f);
				}

				else if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
				{
					_transform.Translate(
						0f, 0f,
						Vector3.Distance(_transform.localPosition, saz.currentTarget.transform.localPosition) - 0.3f);
				}


				saz.currentTarget.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;


				Destroy(saz.currentTarget.GetComponent<AICharacterControl>());
				Destroy(saz.currentTarget.GetComponent<ThirdPersonCharacter>());

				Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
				Destroy(saz.currentTarget.GetComponent<Rigidbody>());




				saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;

				saz.currentTarget.GetComponent<Animator>().CrossFade("GetCounterKnockOutAnim1", .3f);


                vtdc.SetCounterKnockoutStart();

                // A 0.3-second cross-fade, with input restored after 3 seconds.
                Invoke("CounterKnockOutAttack1End", 3f);

            }
        }
	}

	public void CounterKnockOutAttack1End()
	{
        vtdc.SetCounterKnockoutEnd();

        vtdc.receiveLeftStickInput = true;


        if (saz.currentTarget)
        {
			saz.currentTarget = null;
		}
    }



	// this where the player is in front of the enemy
	public void CounterKnockOutAttack2Start()
	{
		// Same setup as variant 1, but the target is not turned after facing the player, and the
		// "EnemyVisionFront" child is hidden instead. The stop gap is 1 standing and 0.8 crouched,
		// the cross-fade takes zero time and input comes back after 2 seconds.
		if (saz.currentTarget != null && saz.currentTarget.GetComponent<HealthManager>().health > 0)
		{
			if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
			{

                vtdc.receiveLeftStickInput = false;

                _transform.LookAt(saz.currentTarget.transform);
				saz.currentTarget.transform.LookAt(_transform);



				if (saz.currentTarget.transform.Find("EnemyVisionFront"))
				{
					saz.currentTarget.transform.Find("EnemyVisionFront").gameObject.SetActive(false);
				}


				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement"))
				{
					_transform.Translate(
						0f, 0f,
						Vector3.Distance(_transform.localPosition, saz.currentTarget.transform.localPosition) - 1f);
				}

				else if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
				{
					_transform.Translate(
						0f, 0f,
						Vector3.Distance(_transform.localPosition, saz.currentTarget.transform.localPosition) - 0.8f);
				}


				saz.currentTarget.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;


				Destroy(saz.currentTarget.GetComponent<AICharacterControl>());
				Destroy(saz.currentTarget.GetComponent<ThirdPersonCharacter>());

				Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
				Destroy(saz.currentTarget.GetComponent<Rigidbody>());




				saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;

				saz.currentTarget.GetComponent<Animator>().CrossFade("GetCounterKnockOut2Anim1", 0);

                vtdc.SetCounterKnockout2Start();

                Invoke("CounterKnockOutAttack2End", 2f);

            }
        }
	}

	public void CounterKnockOutAttack2End()
	{
        vtdc.SetCounterKnockout2End();

        vtdc.receiveLeftStickInput = true;

        if (saz.currentTarget)
        {
			saz.currentTarget = null;
		}
    }




    #endregion SpecialAttack


    #region Melee
    // Melee Attack
    public void SpecialMeleeAttack()
    {
        // Melee is refused while dead or while a throw has isAttacking set.
        if (vtdc.currentHealth > 0)
        {
            if (!isAttacking)
            {
                MeleeAttack_Start();
            }
        
        }


    }

    public void MeleeAttack_Start()
    {
        // A Swim value of exactly 0 means fully out of water; SetSwimTo0 clamps to exactly 0 so
        // this test can pass again.
        if (swimAnimatorValue == 0f && !inDynamicAction)
        {
            CheckDistance();

            // "AttackB" is allowed so attacks can be chained. Each chained start adds another
            // pending Invoke, and the first MeleeAttack_End cancels the rest.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch") || animator.GetCurrentAnimatorStateInfo(0).IsName("AttackB"))
            {


                vtdc.receiveLeftStickInput = false;
           

                // Throws if no melee weapon is selected.
                vtdc.SetMeleeAttack_Start(currentMeleeWeapon.MeleeAttack_ID);


                Invoke("MeleeAttack_End", 2);
           

            }
        }
    }

    public void MeleeAttack_End()
    {
        CancelInvoke("MeleeAttack_End");

        meleeHitting = false;
        vtdc.SetMeleeAttack_End();

        vtdc.receiveLeftStickInput = true;

    }




    #endregion Melee

    /// <summary>
    /// Turns on the current melee weapon's child TrailRenderer if it has one. It requires
    /// currentMeleeWeapon to be set.
    /// </summary>
    public void SetMeleeHittingTrue()
	{
		if (!meleeHitting)
		{
			meleeHitting = true;

            if (currentMeleeWeapon.GetComponentInChildren<TrailRenderer>())
            {
                currentMeleeWeapon.GetComponentInChildren<TrailRenderer>().enabled = true;
            }
        }
    }

	public void SetMeleeHittingFalse()
	{
		if (meleeHitting)
		{
			meleeHitting = false;

            if (currentMeleeWeapon.GetComponentInChildren<TrailRenderer>())
            {
                currentMeleeWeapon.GetComponentInChildren<TrailRenderer>().enabled = false;
            }

        }
    }
    public GameObject swim_lineRenderer;

    /// <summary>
    /// A "blockedArea" hit shows the blocked text using the collided object's name. Water clears
    /// crouch and ramps Swim toward 1.
    /// </summary>
    void OnCollisionEnter(Collision col)
	{

        if (col.gameObject.tag == "blockedArea")
        {
            uicontroller.blockedAreaText.SetActive(true);
            uicontroller.blockedAreaText.transform.Find("Text").GetComponent<Text>().text = col.gameObject.name;
        }

        if (col.gameObject.tag == "Water")
        {
            vtdc.crouch = false;

            // Both ramps are stopped by name before one starts, so they never run at once. Unity
            // only stops coroutines by string when they were started by string, which is why
            // StartCoroutine takes the name.
            StopCoroutine("SetSwimTo0");
            StopCoroutine("SetSwimTo1");
            StartCoroutine("SetSwimTo1");
        }

    }

	void OnCollisionExit(Collision col)
	{

        if (col.gameObject.tag == "blockedArea")
        {
            uicontroller.blockedAreaText.SetActive(false);
            uicontroller.blockedAreaText.transform.Find("Text").GetComponent<Text>().text = string.Empty;
        }


        if (col.gameObject.tag == "Water")
        {
            vtdc.crouch = false;

            StopCoroutine("SetSwimTo0");
            StopCoroutine("SetSwimTo1");
            StartCoroutine("SetSwimTo0");
        }

    }


    Transform _transform;

    /// <summary>
    /// Mirrors the animator's "Swim" float: 0 is on land and 1 is swimming.
    /// </summary>
    float swimAnimatorValue;
    IEnumerator SetSwimTo1()
    {
        // Starts from the animator's current value, so a reversed ramp continues from where the
        // other one stopped.
        swimAnimatorValue = animator.GetFloat("Swim");
        while (swimAnimatorValue < 1f)
        {
            // Steps of 0.1 every 0.01 seconds take about ten steps from 0. WaitForSeconds waits at
            // least one frame per step.
            yield return new WaitForSeconds(.01f);

            swimAnimatorValue += .1f;
            animator.SetFloat("Swim", swimAnimatorValue);

            // Clears walk-only on every step, which also undoes the walk-only set by a crate
            // pickup.
            vtdc.isWalkOnly = false;
        }

        // Float steps of 0.1 can land past 1, so the value is clamped to exactly 1.
        if (swimAnimatorValue > 1f)
        {
            swimAnimatorValue = 1f;
            animator.SetFloat("Swim", swimAnimatorValue);
        }
    }

    IEnumerator SetSwimTo0()
    {
        swimAnimatorValue = animator.GetFloat("Swim");
        while (swimAnimatorValue > 0f)
        {
            yield return new WaitForSeconds(.01f);

            swimAnimatorValue -= .1f;
            animator.SetFloat("Swim", swimAnimatorValue);
        }
        // The loop only exits at 0 or below, so this clamp leaves exactly 0, which
        // MeleeAttack_Start requires.
        if (swimAnimatorValue < 0f)
        {
            swimAnimatorValue = 0f;
            animator.SetFloat("Swim", swimAnimatorValue);
        }
    }



    public void DynamicActionButton()
    {

        // Pickup needs not carrying and not crouching. Drop needs the zone to still report
        // allowPick.
        if (!inDynamicAction && !vtdc.crouch)
        {

            if (saz.interactionType == SpecialAttackZoneScript.InteractionType.allowPick)
            {
                CratePickDrop(true);
            }

        }

        else if (inDynamicAction)
        {
            if (saz.interactionType == SpecialAttackZoneScript.InteractionType.allowPick)
            {
                CratePickDrop(false);
            }

        }


    }


    /// <summary>
    /// Pickup makes the crate kinematic and turns off its collider so physics does not push against
    /// the player. It is then parented 1.5 up and 0.2 forward with a -12° tilt. Drop releases
    /// whatever saz.currentTarget_Dynamic holds at that moment.
    /// </summary>
    void CratePickDrop(bool isPicked)
    {
        if (isPicked)
        {

            saz.currentTarget_Dynamic.GetComponent<Rigidbody>().isKinematic = true;
            saz.currentTarget_Dynamic.GetComponent<Collider>().enabled = false;
            saz.currentTarget_Dynamic.transform.parent = _transform;
            saz.currentTarget_Dynamic.transform.localPosition = new Vector3(0, 1.5f, 0.2f);
            saz.currentTarget_Dynamic.transform.localRotation = Quaternion.Euler(-12f, 0, 0);

            inDynamicAction = true;
            animator.SetBool("InDynamicAction", true);

            animator.SetFloat("PickCrate", 1f);

            vtdc.isWalkOnly = true;
        }
        else
        {
            saz.currentTarget_Dynamic.GetComponent<Rigidbody>().isKinematic = false;
            saz.currentTarget_Dynamic.GetComponent<Collider>().enabled = true;

            saz.currentTarget_Dynamic.transform.parent = null;
            inDynamicAction = false;

            animator.SetBool("InDynamicAction", false);
            animator.SetFloat("PickCrate", 0);

            vtdc.isWalkOnly = false;
        }

    }
   

    public void ObjectPickUpEnd()
    {
        uicontroller.ResourcePickUp_Ended();
    }

    #region TriggerCheck
    private void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<TriggerActionScript_Old>())
        {
            gm.currentAreaOfBreak = col.GetComponent<TriggerActionScript_Old>();
        }
    }

    private void OnTriggerExit(Collider col)
    {
        // Leaving any such trigger clears the area, even if the player is still inside another
        // one.
        if (col.GetComponent<TriggerActionScript_Old>())
        {
            gm.currentAreaOfBreak = null;
        }
    }
    #endregion
}
