/*
 * Melee attack on left click. Update checks the cooldown and calls hitEnemy, which damages every
 * Entity1 parent found in a circle around attackPoint. It then fires the animation and sound and
 * resets a 0.5 s cooldown.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    [SerializeField] int player_damage = 10;
    public float attackRange = 1f;
    public Vector3 attackOffset;
    public LayerMask attackMask;
    public bool playerCanAttack = true;
    public bool reducetimer = true;
    public float timer_attack = 0;
    public Animator animator;
    public Transform attackPoint;


    public void hitEnemy(){
        // Finds every collider on attackMask layers within attackRange of attackPoint.
        Collider2D[] collider = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, attackMask);
        foreach (Collider2D col in collider){
            if (col != null){
                // Each collider is handled on its own, so an enemy with two colliders in range is
                // hit twice.
                col.GetComponentInParent<Entity1>().takeDamageEnemy(player_damage);
                col.GetComponentInParent<Entity1>().checkIfShouldDie();
            }
        }        
    }
    void Start(){
        animator = GetComponent<Animator>();        
    }
    void Update()
    {
        // An attack needs timer_attack strictly below zero; because reducetimer starts true, the
        // first frame already drives the initial 0 negative.
        if (Input.GetMouseButtonDown(0) && playerCanAttack && timer_attack < 0){
            hitEnemy();
          animator.SetTrigger("attack");
            Sounds.PlaySounds("attack");
            reducetimer = true;
            // Cooldown of 0.5 s, counted down below while reducetimer is set.
            timer_attack = 0.5f;
        }
        if (reducetimer){
            timer_attack -= Time.deltaTime;
        }
        // Once the timer reaches zero or below, counting stops and it stays at that value.
        if (timer_attack <= 0){
            reducetimer = false;
        }
    }

    void OnDrawGizmosSelected()
    {
        // Shows the hit radius in the editor when the object is selected.
        Gizmos.DrawWireSphere(attackPoint.position, attackRange);
    }


}
