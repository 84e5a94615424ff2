/*
 * Exposes QuitGame, which closes the application through Application.Quit.
 */
using UnityEngine;

public class FangChenMiWindow : MonoBehaviour
{
    void QuitGame()
    {
        Application.Quit();
    }
}
