/*
 * Scene buttons stepping forward or back one index in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class first_menu : MonoBehaviour
{
    public void nextScene(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }
        public void menuScene(){
        // From build index 0 this would ask for index -1.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        
    }
}
