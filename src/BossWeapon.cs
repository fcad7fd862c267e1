/*
 * Applies the boss's hits to the player: each attack method places a probe at an offset along the
 * boss's right and up axes, so the probe mirrors when the boss turns 180 degrees. It takes the one
 * collider found on attackMask and calls takeDamage on its PlayerStats. The gizmo draws only the
 * normal attack's circle.
 */
using UnityEngine;

public class BossWeapon : MonoBehaviour
{
    public Vector3 attackOffset;
    public Vector3 attackOffset2;
    public float attackRange = 4f;
    public LayerMask attackMask;
    public int damage = 1;
    public int specialDamage = 3;

    public void BossAttack()
    {
        Vector3 pos = transform.position;
        pos += transform.right * attackOffset.x;
        pos += transform.up * attackOffset.y;
        Collider2D hit = Physics2D.OverlapCircle(pos, attackRange, attackMask);
        if (hit != null)
        {
            hit.GetComponent<PlayerStats>().takeDamage(damage);
        }
    }

    public void BossDeadlyAttack()
    {
        Vector3 pos = transform.position;
        pos += transform.right * attackOffset2.x;
        pos += transform.up * attackOffset2.y;
        // The special attack uses this fixed, unrotated 10 by 0.5 box and ignores attackRange.
        Vector2 dimensions = new Vector2(10f, 0.5f);
        Collider2D hit = Physics2D.OverlapBox(pos, dimensions, 0f, attackMask);
        if (hit != null)
        {
            hit.GetComponent<PlayerStats>().takeDamage(specialDamage);
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }


    void OnDrawGizmosSelected()
    {
        Vector3 pos = transform.position;
        pos += transform.right * attackOffset.x;
        pos += transform.up * attackOffset.y;
        Gizmos.DrawWireSphere(pos, attackRange);
    }
}
