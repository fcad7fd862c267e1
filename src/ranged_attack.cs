/*
 * Runs an archer enemy's attack through a shared status_machine. Update checks two trigger zones,
 * faces the target and enters attack. It then spawns one arrow, waits attack_delay_, and repeats
 * until shoots_max_in_attack arrows are out, when it returns to patrol. Each arrow gets speed,
 * lifetime, target tag and a left or right direction from here.
 */
using UnityEngine;

public class ranged_attack : MonoBehaviour
{
    [Header("Ranged Properties")]
    [SerializeField]
    public status_machine machine_ = null;

    /// <summary>
    /// Copied to both zones in Start and to each arrow, so one tag drives both detection and
    /// damage.
    /// </summary>
    [SerializeField]
    private string target_ = null;

    [SerializeField]
    private right_collision right_collision_ = null;

    [SerializeField]
    private left_collision left_collision_ = null;

    [SerializeField]
    private GameObject arrow_prefab_ = null;

    [SerializeField]
    private float attack_delay_ = 0.0f;

    /// <summary>
    /// Counts arrows fired in the current burst; a nonzero inspector value shortens the first
    /// burst.
    /// </summary>
    [SerializeField]
    private int shoots_in_attack = 0;

    [SerializeField]
    private int shoots_max_in_attack = 0;

    [Header("Arrow Properties")]
    [SerializeField]
    private Vector2 arrow_speed_ = Vector2.zero;

    [SerializeField]
    private float arrow_timeout_ = 0.0f;

    /// <summary>
    /// shoot_ marks an active burst and blocks Detection; shooted_ marks a fired arrow whose delay
    /// is still running.
    /// </summary>
    private bool shoot_ = false;

    private bool shooted_ = false;

    private bool side_to_attack_ = false;

    private bool stop_detection_ = false;

    private float charge_attack_timer_ = 0.0f;

    private Vector2 arrow_dir_ = Vector2.zero;

    private Vector2 left_dir_ = Vector2.left;

    private Vector2 right_dir_ = Vector2.right;

    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        right_collision_.Target = target_;
        left_collision_.Target = target_;
        animator = GetComponent<Animator>();
    }

    private void Detection()
    {
        if (!shoot_)
        {
            // Uses the target's actual x. A target left of the enemy sets side true and
            // RotateLeft, and arrows fly left. Equal x matches no branch.
            if (right_collision_.IsTargetOnRight && right_collision_.Target_TR.position.x < machine_.EnemyTR.position.x)
            {
                animator.SetBool("detected", true);
                machine_.CurrentStatus = status_machine.EnemyState.attack;
                shoot_ = true;
                side_to_attack_ = true;
                machine_.EnemyTR.eulerAngles = machine_.RotateLeft;
            }
            // All four checks run, so if both zones report the target, the last matching check
            // sets the side.
            if (right_collision_.IsTargetOnRight && right_collision_.Target_TR.position.x > machine_.EnemyTR.position.x)
            {
                animator.SetBool("detected", true);
                machine_.CurrentStatus = status_machine.EnemyState.attack;
                shoot_ = true;
                side_to_attack_ = false;
                machine_.EnemyTR.eulerAngles = machine_.RotateRight;
            }
            if (left_collision_.IsTargetOnLeft && left_collision_.Target_TR.position.x < machine_.EnemyTR.position.x)
            {
                animator.SetBool("detected", true);
                machine_.CurrentStatus = status_machine.EnemyState.attack;
                shoot_ = true;
                side_to_attack_ = true;
                machine_.EnemyTR.eulerAngles = machine_.RotateLeft;
            }
            if (left_collision_.IsTargetOnLeft && left_collision_.Target_TR.position.x > machine_.EnemyTR.position.x)
            {
                animator.SetBool("detected", true);
                machine_.CurrentStatus = status_machine.EnemyState.attack;
                shoot_ = true;
                side_to_attack_ = false;
                machine_.EnemyTR.eulerAngles = machine_.RotateRight;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Detection is skipped while shoot_ is set, so a burst keeps its starting side even if the
        // target crosses over.
        Detection();

        if (shoot_ && !shooted_)
        {
            animator.SetBool("attacking", true);
            // The arrow spawns at the enemy's position and rotation, but its motion comes only
            // from Dir and Speed.
            GameObject arrow = Instantiate(arrow_prefab_, machine_.EnemyTR.position, machine_.EnemyTR.rotation);
            arrow this_arrow = arrow.GetComponent<arrow>();
            this_arrow.Speed = arrow_speed_;
            this_arrow.TimeOut = arrow_timeout_;
            this_arrow.Target = target_;
            if (side_to_attack_)
            {
                this_arrow.Dir = left_dir_;
            }
            else
            {
                this_arrow.Dir = right_dir_;
            }
            // shooted_ blocks this branch until the delay timer below clears it, giving one arrow
            // per delay window.
            shooted_ = true;
        }

        if (shooted_)
        {
            charge_attack_timer_ += Time.deltaTime;
            // Example: with attack_delay_ 0.5 and shoots_max_in_attack 3, arrows spawn at about 0,
            // 0.5 and 1 seconds, and the burst ends near 1.5.
            if (charge_attack_timer_ > attack_delay_)
            {
                shooted_ = false;
                shoots_in_attack++;
                charge_attack_timer_ = 0.0f;
                animator.SetBool("attacking", false);
                animator.SetBool("detected", false);
            }
        }

        // Checked every frame. With a max of 0, the burst ends in the same frame its arrow spawns,
        // so an arrow can spawn on each frame detection succeeds.
        if (shoots_in_attack >= shoots_max_in_attack)
        {
            shooted_ = false;
            shoot_ = false;
            shoots_in_attack = 0;
            charge_attack_timer_ = 0.0f;
            machine_.CurrentStatus = status_machine.EnemyState.patrol;
        }
    }
}
