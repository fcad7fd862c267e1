/*
 * Makes an enemy wander. On the ground, it idles for a random span, walks through the status
 * machine for the same span, then stops, rerolls the span and picks a random direction. Off the
 * ground, each call flips xDir and facing.
 */
using UnityEngine;

public class patrol_state : MonoBehaviour
{
    public bool ChangingDir
    {
        get { return changing_dir_; }
        set { changing_dir_ = value; }
    }

    [Header("Patrol Properties")]
    [SerializeField]
    private status_machine machine_ = null;

    /// <summary>
    /// Min and max seconds for each idle and walk span; float Random.Range can return either bound.
    /// </summary>
    [SerializeField]
    private Vector2 seed_range_ = Vector2.zero;

    private Vector2 next_move_ = Vector2.zero;

    private bool changing_dir_ = false;

    private float stop_timer_ = 0.0f;

    private float restart_timer_ = 0.0f;

    private float start_seed = 0.0f;

    // Start is called before the first frame update
    void Start()
    {
        start_seed = Random.Range(seed_range_.x, seed_range_.y);
        next_move_ = new Vector2();
    }

    private void PatrolState()
    {
        // Patrol runs once per frame, so it counts with deltaTime.
        restart_timer_ += Time.deltaTime;

        if (restart_timer_ > start_seed)
        {
            // Example: with start_seed 2, the enemy idles for 2 seconds, walks for 2 more, then
            // both timers reset.
            machine_.HorizontalMovement();

            stop_timer_ += Time.deltaTime;

            if (stop_timer_ > start_seed)
            {
                restart_timer_ = 0.0f;
                stop_timer_ = 0.0f;
                machine_.GetComponent<Animator>().SetFloat("movement", 0.0f);
                start_seed = Random.Range(seed_range_.x, seed_range_.y);
                // Integer Random.Range excludes its max, so this gives 0 or 1 at even odds: 0 goes
                // left (-1), 1 goes right (1).
                if (Random.Range(0, 2) == 0)
                {
                    machine_.xDir = -1.0f;
                }
                else
                {
                    machine_.xDir = 1.0f;
                }
            }
        }
    }


    public void Patrol()
    {
        if (machine_.OnGround())
        {
            PatrolState();
        }

        // Off the ground the enemy turns back once: a positive xDir turns left, a negative one
        // turns right.
        if (!machine_.OnGround() && machine_.xDir > 0.0f)
        {
            machine_.EnemyTR.eulerAngles = machine_.RotateLeft;
            machine_.xDir = -1.0f;
        }
        else if (!machine_.OnGround() && machine_.xDir < 0.0f)
        {
            machine_.EnemyTR.eulerAngles = machine_.RotateRight;
            machine_.xDir = 1.0f;
        }
    }
}
