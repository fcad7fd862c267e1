/*
 * Moves a projectile each frame along dir_, scaled per component by speed_. On a trigger contact
 * with an object tagged Target, it deals one damage through PlayerStats and destroys itself.
 * ranged_attack sets these fields right after spawning it.
 */
using UnityEngine;

public class arrow : MonoBehaviour
{
    [SerializeField]
    private Vector2 speed_ = Vector2.zero;

    [SerializeField]
    private Vector2 dir_ = Vector2.zero;

    [SerializeField]
    private float timeout_ = 0.0f;

    private string target_ = "";

    private Rigidbody2D rb_ = null;

    public Vector2 Speed
    {
        get { return speed_; }
        set { speed_ = value; }
    }

    public Vector2 Dir
    {
        get { return dir_; }
        set { dir_ = value; }
    }

    public float TimeOut
    {
        get { return timeout_; }
        set { timeout_ = value; }
    }

    public string Target
    {
        get { return target_; }
        set { target_ = value; }
    }

    // Start is called before the first frame update
    void Start()
    {
        rb_ = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Vector2 multiplication is per component, so speed (5, 5) with Dir left (-1, 0) gives
        // (-5, 0) scaled by fixedDeltaTime.
        rb_.MovePosition(rb_.position + speed_ * dir_ * Time.fixedDeltaTime);
        Destroy(this.gameObject, timeout_);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == target_)
        {
            PlayerStats player = collision.GetComponent<PlayerStats>();

            player.takeDamage(1);

            Destroy(this.gameObject);
        }
    }

}
