/*
 * Central sound player. Start loads the clips from Resources into static fields and takes this
 * object's AudioSource. The static PlaySounds then lets any script play a clip by its key. Callers
 * such as PlayerAttack, PlayerMove and PlayerStats depend on this Start having run.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    //Variables que contendran los audios
    public static AudioClip attack;
    /// <summary>
    /// Every clip and the source are static, shared by all instances; another Sounds starting later
    /// takes them over.
    /// </summary>
    public static AudioClip walk;
    public static AudioClip dash;
    public static AudioClip SALTO;
    public static AudioClip dolor;
    public static AudioClip olvido;
    public static AudioClip encuentro;

    static AudioSource audSrc;
    
    // Start is called before the first frame update
   public void Start()
    {
        // The key "attack" loads the resource named "frus"; the other keys match their resource
        // names.
        attack = Resources.Load<AudioClip>("frus");
        walk = Resources.Load<AudioClip>("pasos");
        dash = Resources.Load<AudioClip>("dash");
        SALTO = Resources.Load<AudioClip>("SALTO");
        dolor = Resources.Load<AudioClip>("dolor");
        olvido = Resources.Load<AudioClip>("olvido");
        encuentro = Resources.Load<AudioClip>("encuentro");

        audSrc = GetComponent<AudioSource>();

    }


    /// <summary>
    /// Keys must match exactly and are case sensitive, e.g. "SALTO" but "attack"; an unknown key
    /// plays nothing.
    /// </summary>
    public static void PlaySounds(string clipname){

        switch(clipname){
            case "attack":
            // PlayOneShot layers clips, so a new sound does not cut off one still playing.
            audSrc.PlayOneShot(attack);
            break;

            case "walk":
            audSrc.PlayOneShot(walk);
            break;

            case "SALTO":
            audSrc.PlayOneShot(SALTO);
            break;

            case "dash":
            audSrc.PlayOneShot(dash);
            break;

            case "dolor":
            audSrc.PlayOneShot(dolor);
            break;

            case "olvido":
            audSrc.PlayOneShot(olvido);
            break;

            case "encuentro":
            audSrc.PlayOneShot(encuentro);
            break;

        }
       
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
