/*
 * Runs a charging enemy's attack through a shared status_machine. Colossus checks the left and
 * right trigger zones, switches the machine to attack and faces the target. After
 * charge_attack_time_, each call pushes the body toward that side until recharge_attack_time_ more
 * has passed. ResetAttack then returns to patrol. Attack separately damages one player collider in
 * a circle ahead.
 */
using UnityEngine;

public class colossus_attack : MonoBehaviour
{
    [Header("Colossus Properties")]
    [SerializeField]
    public status_machine machine_ = null;

    /// <summary>
    /// Copied to both trigger zones in Start, so it overrides any tag set on them.
    /// </summary>
    [SerializeField]
    private string target_ = null;

    [SerializeField]
    private right_collision right_collision_ = null;

    [SerializeField]
    private left_collision left_collision_ = null;

    /// <summary>
    /// Applied as an impulse on every call after the charge delay, not once, so the push adds up
    /// while the attack lasts.
    /// </summary>
    [SerializeField]
    private float impulse_force_ = 0.0f;

    [SerializeField]
    private float charge_attack_time_ = 0.0f;

    [SerializeField]
    private float recharge_attack_time_ = 0.0f;

    [Header("Attack Range Properties")]
    [SerializeField]
    private Vector3 attackOffset;
    [SerializeField]
    private float attackRange = 4f;
    [SerializeField]
    private LayerMask attack_mask = Physics2D.AllLayers;

    private Animator animator;

    /// <summary>
    /// While charge_ is true, Detection does nothing, so side and facing stay fixed until
    /// ResetAttack.
    /// </summary>
    private bool charge_ = false;
    private float charge_attack_timer_ = 0.0f;

    public float ChargeTimer
    {
        get { return charge_attack_timer_; }
    }
    /// <summary>
    /// True charges left; false charges right.
    /// </summary>
    private bool side_to_attack_ = false;
    // Start is called before the first frame update
    void Start()
    {
        right_collision_.Target = target_;
        left_collision_.Target = target_;
        animator = GetComponent<Animator>();
    }

    private void Detection()
    {
        if (!charge_)
        {
            // Each trigger compares the target's actual x rather than relying on which trigger
            // fired. A target left of the enemy sets side true and RotateLeft, and the charge
            // goes left.
            if (right_collision_.IsTargetOnRight && right_collision_.Target_TR.position.x < machine_.EnemyTR.position.x)
            {
                animator.SetBool("detected", true);
                machine_.CurrentStatus = status_machine.EnemyState.attack;
                charge_ = true;
                side_to_attack_ = true;
                machine_.EnemyTR.eulerAngles = machine_.RotateLeft;
            }
            if (right_collision_.IsTargetOnRight && right_collision_.Target_TR.position.x > machine_.EnemyTR.position.x)
            {
                animator.SetBool("detected", true);
                machine_.CurrentStatus = status_machine.EnemyState.attack;
                charge_ = true;
                side_to_attack_ = false;
                machine_.EnemyTR.eulerAngles = machine_.RotateRight;
            }
            // The left zone repeats the tests with its own stored transform, so a target is
            // handled whichever zone it entered.
            if (left_collision_.IsTargetOnLeft && left_collision_.Target_TR.position.x < machine_.EnemyTR.position.x)
            {
                animator.SetBool("detected", true);
                machine_.CurrentStatus = status_machine.EnemyState.attack;
                charge_ = true;
                side_to_attack_ = true;
                machine_.EnemyTR.eulerAngles = machine_.RotateLeft;
            }
            if (left_collision_.IsTargetOnLeft && left_collision_.Target_TR.position.x > machine_.EnemyTR.position.x)
            {
                animator.SetBool("detected", true);
                machine_.CurrentStatus = status_machine.EnemyState.attack;
                charge_ = true;
                side_to_attack_ = false;
                machine_.EnemyTR.eulerAngles = machine_.RotateRight;
            }
        }
    }

    public void Colossus()
    {
        Detection();
        if (charge_)
        {
            // Example: with charge_attack_time_ 1 and recharge_attack_time_ 2, the enemy waits 1
            // second, then pushes on each call until the timer passes 3 and resets.
            charge_attack_timer_ += Time.deltaTime;

            if (charge_attack_timer_ > charge_attack_time_)
            {
                animator.SetBool("attacking", true);
                if (side_to_attack_)
                {
                    machine_.EnemyRB.AddForce(Vector2.left * impulse_force_, ForceMode2D.Impulse);
                }
                else
                {
                    machine_.EnemyRB.AddForce(Vector2.right * impulse_force_, ForceMode2D.Impulse);
                }

                // This check sits inside the charge branch, so it is reached only after the charge
                // delay has passed.
                if (charge_attack_timer_ > (charge_attack_time_ + recharge_attack_time_))
                {
                    //reset attack
                    ResetAttack();
                }
            }
        }
        // Off the ground the horizontal velocity is zeroed; the falling speed is kept.
        if (!machine_.OnGround())
        {
            machine_.EnemyRB.velocity = new Vector2(0.0f, machine_.EnemyRB.velocity.y);
        }

    }

    /// <summary>
    /// Clearing charge_ lets Detection run again, and the machine's status goes back to patrol.
    /// </summary>
    public void ResetAttack()
    {
        charge_attack_timer_ = 0.0f;
        charge_ = false;
        animator.SetBool("attacking", false);
        animator.SetBool("detected", false);
        machine_.CurrentStatus = status_machine.EnemyState.patrol;
    }


    /// <summary>
    /// Probes a circle at attackOffset along the enemy's right and up axes, so it mirrors with
    /// facing; the one collider found takes one damage through its PlayerStats.
    /// </summary>
    public void Attack()
    {
        Vector3 pos = transform.position;
        pos += transform.right * attackOffset.x;
        pos += transform.up * attackOffset.y;
        Collider2D hit = Physics2D.OverlapCircle(pos, attackRange, attack_mask);
        if (hit != null)
        {
            hit.GetComponent<PlayerStats>().takeDamage(1);
        }
    }

    /// <summary>
    /// Draws the same circle Attack uses, when selected in the editor.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Vector3 pos = transform.position;
        pos += transform.right * attackOffset.x;
        pos += transform.up * attackOffset.y;
        Gizmos.DrawWireSphere(pos, attackRange);
    }
}
