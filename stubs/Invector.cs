// Stand-in for the Invector third-person controller asset: the character's health, the top-down
// controller's action states on the player's Animator, input pausing and the health HUD.
using UnityEngine;
using UnityEngine.UI;

namespace Invector
{
    public class vCharacter : MonoBehaviour
    {
        public float currentHealth = 100f;
        public float maxHealth = 100f;
    }

    public class vHUDController : MonoBehaviour
    {
        public static vHUDController instance;
        public Image Health_Filler;

        void Awake()
        {
            instance = this;
        }

        public void GetHealth(float value)
        {
            Health_Filler.fillAmount = value / 100f;
        }
    }
}

namespace Invector.CharacterController
{
    public class vThirdPersonMotor : vCharacter
    {
        public float timeScale = 1f;
        public bool LockMovement;

        public void CustomDamage(int damage)
        {
            currentHealth = Mathf.Max(0f, currentHealth - damage);
        }
    }

    public class vTopDownController : vThirdPersonMotor
    {
        public bool crouch;
        public bool receiveLeftStickInput = true;
        public bool isWalkOnly;

        Animator animator;
        string action;
        bool paused;

        string IdleState => crouch ? "Free Crouch" : "Free Movement";

        void Awake()
        {
            animator = GetComponent<Animator>();
        }

        void Update()
        {
            if (action == null && !paused && !animator.GetCurrentAnimatorStateInfo(0).IsName(IdleState))
                animator.Play(IdleState);
        }

        public void PauseGame(int value)
        {
            paused = value == 0;
            receiveLeftStickInput = !paused;
        }

        public void WalkRun()
        {
            isWalkOnly = !isWalkOnly;
        }

        public void SetFiringStart(int id) { StartAction("Shooting", "WeaponShootID", id); }
        public void SetFiringStop() { EndAction("Shooting", "WeaponShootID"); }
        public void ThrowBladesAnimationStart(int id) { StartAction("Throw", "ThrowID", id); }
        public void ThrowBladesAnimationEnd() { EndAction("Throw", "ThrowID"); }
        public void SetMeleeAttack_Start(int id) { StartAction("AttackB", "MeleeAttackID", id); }
        public void SetMeleeAttack_End() { EndAction("AttackB", "MeleeAttackID"); }
        public void SetKnockoutStart() { StartAction("KnockOut", null, 0); }
        public void SetKnockoutEnd() { EndAction("KnockOut", null); }
        public void SetCounterKnockoutStart() { StartAction("CounterKnockOut", null, 0); }
        public void SetCounterKnockoutEnd() { EndAction("CounterKnockOut", null); }
        public void SetCounterKnockout2Start() { StartAction("CounterKnockOut2", null, 0); }
        public void SetCounterKnockout2End() { EndAction("CounterKnockOut2", null); }

        void StartAction(string state, string parameter, int id)
        {
            if (parameter != null) animator.SetInteger(parameter, id);
            action = state;
            animator.Play(state);
        }

        void EndAction(string state, string parameter)
        {
            if (parameter != null) animator.SetInteger(parameter, 0);
            if (action != state) return;
            action = null;
            animator.Play(IdleState);
        }
    }
}

public class vThirdPersonInput : MonoBehaviour
{
    public bool lockInput;

    public void PauseGame(int value)
    {
        lockInput = value == 0;
    }
}
