/*
 * While GameData reports a pause, asks this object's MenuSystemItem to switch menus every frame.
 * ChangePausedState passes the pause request to GameData.
 */
using UnityEngine;

public class UIPauseManager : MonoBehaviour
{
    private MenuSystemItem  menu;

    private void Awake()
    {
        menu = GetComponent<MenuSystemItem>();
    }

    private void Update()
    {
        if (GameData.isPaused && menu != null)
        {
            menu.SwitchMenu();
        }
    }

    public void ChangePausedState()
    {
        GameData.PauseGame();
    }
}
