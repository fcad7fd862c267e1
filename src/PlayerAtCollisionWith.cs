/*
 * Knockback for the player after touching an enemy. OnCollisionEnter2D stores the enemy's
 * status_machine, stops it, resets its colossus_attack and opens a timed window. During that
 * window, Update freezes the enemy each frame and pushes the player's body the way the enemy is
 * facing, until impulse_timer_ passes impulse_time_limit_.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerAtCollisionWith : MonoBehaviour
{

    [SerializeField] private Rigidbody2D rigid_body_ = null;
    [SerializeField] private float impulse_time_limit_ = 0.0f;
    [SerializeField] private float impulse_force_ = 0.0f;
    /// <summary>
    /// True while the knockback window is open; Update does nothing otherwise.
    /// </summary>
    private bool impulse_target_ = false;
    /// <summary>
    /// Enemy hit most recently; Update reads its rigidbody and rotation.
    /// </summary>
    private status_machine machine_ = null;
    private float impulse_timer_ = 0.0f;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "enemy")
        {
            // The enemy needs both status_machine and colossus_attack, since each result is used
            // without a check.
            machine_ = collision.collider.gameObject.GetComponent<status_machine>();
            machine_.EnemyRB.velocity = Vector2.zero;
            colossus_attack c = collision.collider.gameObject.GetComponent<colossus_attack>();
            c.ResetAttack();
            // Zeroing the timer means a new hit restarts the whole window.
            impulse_timer_ = 0.0f;
            impulse_target_ = true;
        }
    }

    void Update()
    {
        if (impulse_target_ == true)
        {
            machine_.EnemyRB.velocity = Vector2.zero;
            // Direction comes from an exact Euler match against the enemy's rotation presets,
            // (0,0,0) for left and (0,180,0) for right; any other rotation gives no push that
            // frame.
            if (machine_.transform.rotation.eulerAngles == machine_.RotateLeft)
            {
                // An impulse is added every frame of the window, so pushes stack; with a 0.2 s
                // limit at 60 fps that is about a dozen impulses.
                rigid_body_.AddForce(Vector2.left * impulse_force_, ForceMode2D.Impulse);
                Debug.Log("Push to left");
            }
            if (machine_.transform.rotation.eulerAngles == machine_.RotateRight)
            {
                rigid_body_.AddForce(-Vector2.left * impulse_force_, ForceMode2D.Impulse);
                Debug.Log("Push to right");
            }
            impulse_timer_ += Time.deltaTime;
            if (impulse_timer_ > impulse_time_limit_)
            {
                impulse_target_ = false;
            }
        }

    }
}
