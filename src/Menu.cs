/*
 * Menu buttons: move to the next scene in build order, or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class Menu : MonoBehaviour
{
    public void PlayGame() {
        // From build index 0 this loads index 1.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void QuitGame() {
        Application.Quit();
    }
    
}
