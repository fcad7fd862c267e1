/*
 * Holds a private Player-tag check with no action, and its lifecycle methods are empty.
 */
using UnityEngine;

public class damageOnHit : MonoBehaviour
{
    void Start()
    {
    }

    void HitCharacter(GameObject other)
    {
        if (other.CompareTag("Player"))
        {
        }
    }

    void Update()
    {
        
    }
}
