/*
 * Enemy controller holding the body, facing presets and state links. Start sets the state to
 * patrol and builds the left (0,0,0) and right (0,180,0) rotations. Each Update calls patrol_state
 * only in patrol state, and colossus_attack every frame if assigned. HorizontalMovement moves the
 * body and turns it to face the way it moves. PlayerAtCollisionWith reads EnemyRB and the rotation
 * presets to freeze the enemy and pick a knockback direction.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D), typeof(Transform))]

public class status_machine : MonoBehaviour
{
    /// <summary>
    /// none is the value before Start; attack is never set in this class.
    /// </summary>
    public enum EnemyState
    {
        none = -1,
        patrol,
        attack
    }
    /// <summary>
    /// Becomes patrol in Start; other scripts may change it through CurrentStatus.
    /// </summary>
    private EnemyState current_state_ = EnemyState.none;

    [Header("Base Properties")]
    [SerializeField] private Rigidbody2D enemy_rb_ = null;
    [SerializeField] private Transform enemy_tr_ = null;
    private Animator myAn_; 
    //Velocidad
    [SerializeField] private Vector2 move_speed_ = Vector2.zero;
    /// <summary>
    /// Movement direction; HorizontalMovement multiplies it component by component with
    /// move_speed_.
    /// </summary>
    [SerializeField] private Vector2 dir_ = Vector2.zero;
    
    public float xDir { get { return dir_.x;  } set { dir_.x = value;} }
    /// <summary>
    /// Exposed as Vector3; a set drops z when stored back as Vector2.
    /// </summary>
    public Vector3 Dir { get { return dir_; } set { dir_ = value; } }
    public Transform EnemyTR { get { return enemy_tr_; } set { enemy_tr_ = value; } }
    [SerializeField] private Transform ground_detector_ = null;
    [SerializeField] private float detector_radius_ = 0.0f;
    [SerializeField] private LayerMask ground_mask_ = Physics2D.AllLayers;
    private Vector3 rotate_to_left_ = Vector3.zero;
    /// <summary>
    /// Compared exactly with the enemy's Euler angles elsewhere, so it must equal the value written
    /// in HorizontalMovement.
    /// </summary>
    public Vector3 RotateLeft { get { return rotate_to_left_; } set { rotate_to_left_ = value; } }
    private Vector3 rotate_to_right_ = Vector3.zero;
    public Vector3 RotateRight { get { return rotate_to_right_; } set { rotate_to_right_ = value; } }

    [Header("Status")]
    [SerializeField] private patrol_state patrol_state_ = null;
    [SerializeField] private colossus_attack colossus_state_ = null;
    [SerializeField] private ranged_attack ranged_state_ = null;
    public EnemyState CurrentStatus { get { return current_state_; } set { current_state_ = value; } }
    public Rigidbody2D EnemyRB { get { return enemy_rb_; } }

    void Start()
    {
        current_state_ = EnemyState.patrol;
        rotate_to_left_ = new Vector3(0, 0, 0);
        // A 180-degree turn around Y mirrors the enemy to face right.
        rotate_to_right_ = new Vector3(0, 180, 0);
        enemy_rb_ = GetComponent<Rigidbody2D>();
        enemy_tr_ = GetComponent<Transform>();
        myAn_ = GetComponent<Animator>();
    }

    public void HorizontalMovement()
    {
        // Uses the fixed time step, so each call moves a fixed distance: speed (2,0), dir (-1,0)
        // and step 0.02 give -0.04 in x.
        enemy_rb_.MovePosition(enemy_rb_.position + move_speed_ * dir_ * Time.fixedDeltaTime);
        // The animator gets the absolute speed along x, 2 in that example.
        myAn_.SetFloat("movement", Mathf.Abs(move_speed_.x * dir_.x));
        // Only positive x faces right; zero or negative faces left.
        if (dir_.x > 0) { enemy_tr_.eulerAngles = rotate_to_right_; }
        else { enemy_tr_.eulerAngles = rotate_to_left_; }
    }

    public bool OnGround()
    {
        // True when any collider on ground_mask_ overlaps the detector circle.
        return Physics2D.OverlapCircle(ground_detector_.position, detector_radius_, ground_mask_);
    }
   
    void Update()
    {
        // Patrol logic runs only in patrol state; patrol_state_ must be assigned.
        if (current_state_ == EnemyState.patrol) { patrol_state_.Patrol(); }
        // The colossus attack runs every frame whatever the current state is.
        if (colossus_state_ != null) { colossus_state_.Colossus(); }
        if (ranged_state_ != null) { }
    }
}
