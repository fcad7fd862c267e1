/*
 * Finds the object tagged AudioSourcer at start and destroys it when destrulle is called, printing
 * a message first.
 */
using UnityEngine;

public class DestroyAudioOnExit : MonoBehaviour
{
    GameObject go;
     void Start()
     {
         go=GameObject.FindWithTag("AudioSourcer");
         
     }

    public void destrulle()
    {
        print("destrullendoAudio");
        GameObject.Destroy(go);
    }

    void Update()
    {
        
    }
}
