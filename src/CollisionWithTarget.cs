/*
 * On a physical collision with an object whose tag equals target_, deals one point of damage
 * through that object's PlayerStats.
 */
using UnityEngine;

public class CollisionWithTarget : MonoBehaviour
{
    [SerializeField]
    private string target_ = "";

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == target_)
        {
            PlayerStats player = collision.collider.GetComponent<PlayerStats>();

            player.takeDamage(1);
        }
    }
}
