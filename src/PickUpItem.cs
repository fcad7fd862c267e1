/*
 * Handles collectible items. When an object tagged player enters the trigger, Identifier picks the
 * reward. The item then hides itself, and Update fades in ObtainSprite until a four-second timer
 * ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class PickUpItem : MonoBehaviour
{
    public int Identifier;
    public string name;
    private float timerShow=4f;
    private float alfaCounter=0;
    void Start()
    {
        myCol = GetComponent<Collider2D>();
    }
    Collider2D myCol;
    private bool showObtainSprite;
    public GameObject ObtainSprite;
    public Camera camara;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "player")
        {
            print("Obtained the " + name);
            // double jump
            switch (Identifier) {
                case 0:
                    collision.gameObject.GetComponent<PlayerMove>().SaltosMaximos = 2;
                    break;
                case 1:
                    collision.gameObject.GetComponent<PlayerStats>().current_hp_ = collision.gameObject.GetComponent<PlayerStats>().max_hp_;
                    collision.gameObject.GetComponent<PlayerStats>().player_hp_ui_.RestoreHP();
                    collision.gameObject.GetComponentInChildren<DeadTransition>().AddHPmoregrey();
                    break;
                case 2:
                    collision.gameObject.GetComponent<PlayerAttack>().playerCanAttack = true;
                    break;
                case 3:
                    //dash
                    collision.gameObject.GetComponent<DashPlayer>().DashActive = true;
                    break;
                case 4:
                    // The scene load completes in a later frame, so the sound and the hiding code
                    // below still run.
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                    Sounds.PlaySounds("encuentro");
                    break;
            }
            // The sprite is hidden and the collider disabled, so the item counts once.
            GetComponent<SpriteRenderer>().enabled=false;
            myCol.enabled=false;
            ObtainSprite.GetComponent<SpriteRenderer>().enabled=true;
            ObtainSprite.GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,0f);
            showObtainSprite=true;

        }
    }
    public void ShowObtainSprite()
    {
        timerShow-=Time.deltaTime;
        
        alfaCounter+=Time.deltaTime;
        
        // alfaCounter rises by deltaTime, so alpha reaches 1 after about one second, and timerShow
        // hides the sprite after four.
        ObtainSprite.GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,alfaCounter);
        if(timerShow<=0)
        {
            showObtainSprite=false;
            ObtainSprite.GetComponent<SpriteRenderer>().enabled=false;
        }
    }
    private void Update()
    {
        if(showObtainSprite)
        {
            ShowObtainSprite();
        }
    }
}
