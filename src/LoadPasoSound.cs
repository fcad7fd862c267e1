/*
 * Plays the "pasos" footstep clip through the AudioSource on the object tagged "SoundManager",
 * which Start looks up once.
 */
using UnityEngine;

public class LoadPasoSound : MonoBehaviour
{
    
    public GameObject s_manager;
    /// <summary>
    /// Static and therefore shared by every instance; the last Start to run decides which source
    /// plays.
    /// </summary>
    static AudioSource audSrc;

    public static AudioClip walk;

   


    void Start()
    {

    
        s_manager = GameObject.FindGameObjectWithTag("SoundManager");

        audSrc = s_manager.GetComponent<AudioSource>();


        walk = Resources.Load<AudioClip>("pasos");
       
    }


    
       /// <summary>
       /// Needs Start to have run first, since both the source and the clip are set there.
       /// </summary>
       public void Pasito()
    {
        audSrc.PlayOneShot(walk);
    }
    
    
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
