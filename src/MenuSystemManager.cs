using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows one of the menus under this object at a time.
/// </summary>
public class MenuSystemManager : MonoBehaviour
{
    private MenuSystemObject currentMenu;

    private void Awake()
    {
        // The menu active at start is the one shown.
        foreach (Transform child in transform)
        {
            MenuSystemObject menu = child.GetComponent<MenuSystemObject>();
            if (menu != null && child.gameObject.activeSelf)
            {
                currentMenu = menu;
            }
        }
    }

    public void SwitchMenu(string menuName)
    {
        if (currentMenu != null && currentMenu.name == menuName)
        {
            return;
        }
        foreach (Transform child in transform)
        {
            MenuSystemObject menu = child.GetComponent<MenuSystemObject>();
            if (menu != null && menu.name == menuName)
            {
                if (currentMenu != null)
                {
                    currentMenu.gameObject.SetActive(false);
                }
                currentMenu = menu;
                menu.gameObject.SetActive(true);
                // Selected once active, so OnEnable handlers can choose the first selection.
                EventSystem.current.SetSelectedGameObject(menu.firstSelection != null ? menu.firstSelection.gameObject : null);
            }
        }
    }
}
