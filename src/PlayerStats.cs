using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// CLASE PARA EL HP
/// </summary>
public class PlayerStats : MonoBehaviour 
{
    [SerializeField] public int max_hp_ = 0;
    [SerializeField] public int current_hp_ = 0;
    [SerializeField] public PlayerHP player_hp_ui_ = null;
    private bool took_damage_ = false;
    private Animator myanimator; 

    public bool TookDamage { get { return took_damage_; } set { took_damage_ = value; } }




    // Start is called before the first frame update
    void Start()
    {
        // Health starts at max_hp_; the inspector value of current_hp_ is overwritten.
        current_hp_ = max_hp_;
       myanimator = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {

    }
    // Player Take Damage Script
    //Sistema de salud
    public void takeDamage(int damage){

        // Health is not clamped, so it can go below zero; PlayerHP ignores values outside its icon
        // range.
        current_hp_ -= damage;
        myanimator.SetTrigger("hurtPlayer");
        // TookDamage stays true until other code clears it.
        TookDamage = true;
        Sounds.PlaySounds("dolor");

    }

    
}
