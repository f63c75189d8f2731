/*
 * Button hook that quits the application; Application.Quit is ignored in the Unity editor.
 */
using UnityEngine;

public class UIQuitApplication : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
    }
}
