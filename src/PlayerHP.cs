/*
 * Keeps brain icons in step with PlayerStats hit points.
 */
using UnityEngine;

public class PlayerHP : MonoBehaviour
{
    public GameObject[] cerebros;
    public PlayerStats player_stats_;



    void Update()
    {
        // Only values 0 to 2 are used as indexes; at 2 HP, cerebros[2] is hidden.
        if(player_stats_.current_hp_ < 3 && player_stats_.current_hp_ >= 0)
        cerebros[player_stats_.current_hp_].SetActive(false);
    }
        public void RestoreHP(){

        // Turns the first max_hp_ icons back on; cerebros needs at least that many entries.
        for (int i = 0; i < player_stats_.max_hp_; i++){
            cerebros[i].SetActive(true);
        }
    }
}
