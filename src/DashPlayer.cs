/*
 * Lets the player dash once DashActive is set. Left shift, once the timer has run out, pushes the
 * body sideways with an impulse. When the timer runs out again, velocity is zeroed. dashTime acts
 * as both dash length and cooldown.
 */
using UnityEngine;

public class DashPlayer : MonoBehaviour
{
    private Rigidbody2D myRb;

    public float dashSpeed;
    public float dashTime;
    public float startDashTime;
    int direction;
    public int isDashing;
    Vector2 dir;
    Vector2 dirForce;
    public bool DashActive;
    bool ChangeVelocity;

    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        myRb = GetComponent<Rigidbody2D>();
        dashTime = startDashTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (DashActive)
        {
            if (dashTime <= 0 && Input.GetKeyDown(KeyCode.LeftShift))
            {
                animator.SetTrigger("dash");


                // Only horizontal input counts. With no direction held the raw axis is 0, so the
                // impulse is zero even though the sound and animation still play.
                dir.x = Input.GetAxisRaw("Horizontal");

                Sounds.PlaySounds("dash");
                
                


                dir.y = 0;
                isDashing = 1;
                myRb.AddRelativeForce(dir * dashSpeed,ForceMode2D.Impulse);
                dashTime = startDashTime;
                
                ChangeVelocity=true;
            }
            else
            {
                dashTime -= Time.deltaTime;
                if (dashTime < 0&&ChangeVelocity)
                {
                    animator.ResetTrigger("dash");
                    dashTime = 0;
                    isDashing = 0;
                    ChangeVelocity=false;
                    // Subtracting the velocity from itself zeroes both axes, so any fall also
                    // halts when the dash ends.
                    myRb.velocity -= new Vector2(myRb.velocity.x, myRb.velocity.y);
                }
            }
        }
    }
}
