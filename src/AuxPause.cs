using UnityEngine;
using UnityEngine.UI;

public class AuxPause : MonoBehaviour
{
    //útil para usar en los UI buttons, ya que QuitGame no es un método estático y no se puede hacer sin referencia

    public void QuitGame()
    {
        // Has no effect in the editor; only a built player quits.
        Application.Quit();
    }
}
