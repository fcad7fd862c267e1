/*
 * Holds inspector references to a respawn point, items and enemies; otherwise empty.
 */
using UnityEngine;

public class GameManagerScript : MonoBehaviour
{
    public Transform playerRespawnPosition;
    public GameObject[] items;
    public GameObject[] enemys;




    void Start()
    {
               
    }

 
    void Update()
    {
        
    }
}
