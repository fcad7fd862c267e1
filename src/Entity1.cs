/*
 * Holds an enemy's health. takeDamageEnemy subtracts damage and fires the hit trigger.
 * checkIfShouldDie destroys the object at zero or less health. The two are separate calls, so a
 * hit alone never removes the enemy.
 */
using UnityEngine;

[System.Serializable]
public class Entity1 : MonoBehaviour
{

    private Animator animator;

    private Entity1()
    {
    }

    ~Entity1()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    [SerializeField]
    protected int health_ = 0;

    [SerializeField]
    protected int damage_ = 0;

    public void takeDamageEnemy(int dmg_received)
    {
        //play hurt animation
        health_ -= dmg_received;
        animator.SetTrigger("hit");
    }

    public void checkIfShouldDie()
    {
        if (health_<=0)
        {
            Destroy(this.gameObject);
        }
    }
}
