/*
 * Gives the boss helpers that animator state behaviours call: the player is found by tag once in
 * Start, then the boss can turn to face it, step toward it at one unit per second and test whether
 * it is within detection_distance.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    public string player_tag;
    private GameObject player;
    public float detection_distance;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag(player_tag);
    }

    public void LookAtPlayer()
    {
        // A player at exactly the same x falls to the else branch, so the boss takes the
        // 180-degree facing.
        if (player.transform.position.x < transform.position.x)
        {
            transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            transform.localEulerAngles = new Vector3(0, 180, 0);
        }
    }

    public void AdvanceTowardPlayer()
    {
        float velocity = 1.0f;
        float step = velocity * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, player.transform.position, step);
    }

    public bool DetectPlayerOnDistance()
    {
        return (Vector2.Distance(player.transform.position, GetComponent<Transform>().position) <= detection_distance);
    }



    public void Update()
    {

    }
}
