/*
 * Damage zone: a body tagged "player" that enters its 2D trigger loses one hit point through
 * PlayerStats and is moved back to the respawn transform.
 */
using UnityEngine;

public class HurtFloor : MonoBehaviour
{


    GameObject player;
    public Transform respawn;
    void Start()
    {
        // The player is looked up once by tag, so the teleport below moves this object rather than
        // whatever touched the trigger.
        player = GameObject.FindGameObjectWithTag("player");

    }
 

    private void OnTriggerEnter2D(Collider2D collision){

        if (collision.gameObject.tag == "player"){
            collision.GetComponent<PlayerStats>().takeDamage(1);
            // Only the position changes; the current rotation is passed back unchanged.
            player.transform.SetPositionAndRotation(respawn.position, player.transform.rotation);
        }



    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
