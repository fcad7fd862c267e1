/*
 * Drives the alpha of this object's Image. The scene opens opaque and fades out by
 * transition_delta_ per frame. After that, each hit flagged by PlayerStats darkens it by
 * transition_less_hp_. Once health reaches zero, it fades back to opaque, waits time_to_reset
 * seconds and loads new_scene_. AddHPmoregrey clears the tint.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DeadTransition : MonoBehaviour
{
    private Image image_;
    private Color color_;

    private float opacity_ = 0.0f;
    private bool change_opacity_ = false;

    private bool start_scene_ = false;

    [SerializeField]
    private float time_to_reset = 0.0f;

    [SerializeField]
    private float counter_reset = 0.0f;

    [SerializeField]
    private string new_scene_ = "";

    [SerializeField]
    private PlayerStats player_stats_ = null;

    [SerializeField]
    private float transition_less_hp_ = 0.0f;

    [SerializeField]
    private float transition_delta_ = 0.0f;
    void Start()
    {
        image_ = GetComponent<Image>();
        color_ = image_.color;
        opacity_ = 1;
    }

    public void GameTransition()
    {
        change_opacity_ = true;
    }

    public void LostHPmoregrey()
    {
        // Alpha and opacity_ grow together, so the accumulated damage tint is the starting point
        // for the death fade.
        color_.a += transition_less_hp_;
        opacity_ += transition_less_hp_;
        image_.color = color_;
    }

    public void AddHPmoregrey()
    {
        color_.a =0f;
        opacity_ =0f;
        image_.color = color_;
    }

    void Update()
    {
        if (!start_scene_)
        {
            // The step is a fixed amount per frame, not scaled by deltaTime; for example, a delta
            // of 0.02 reaches zero from 1 in 50 frames.
            opacity_ -= transition_delta_;
            color_.a = opacity_;
            image_.color = color_;

            if (opacity_ <= 0.0f)
            {
                start_scene_ = true;
                opacity_ = 0.0f;
                color_.a = 0.0f;
                image_.color = color_;
            }
        }
        else
        {

            if(player_stats_.TookDamage)
            {
                LostHPmoregrey();
                // Clearing the flag here makes each flagged hit darken the image only once.
                player_stats_.TookDamage=false;
            }

            // Checked every frame, so once health is at or below zero this branch and its sound
            // call run on each frame until the scene loads.
            if (player_stats_.current_hp_ <= 0)
                {
                    change_opacity_ = true;
                    color_.a = opacity_;
                    Sounds.PlaySounds("olvido");

                }

            if (opacity_ < 1.0f && change_opacity_)
            {
                opacity_ += transition_delta_;
                color_.a = opacity_;
                image_.color = color_;
            }

            if (opacity_ >= 1.0f && change_opacity_)
            {
                counter_reset += Time.deltaTime;

                if (counter_reset >= time_to_reset)
                {
                    color_.a = 0.0f;
                    image_.color = color_;

                    SceneManager.LoadScene(new_scene_);
                }
            }
        }
    }
}
