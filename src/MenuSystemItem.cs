using UnityEngine;

/// <summary>
/// Switches the MenuSystemManager in its parents to targetMenu.
/// </summary>
public class MenuSystemItem : MonoBehaviour
{
    public string targetMenu;

    public void SwitchMenu()
    {
        GetComponentInParent<MenuSystemManager>().SwitchMenu(targetMenu);
    }
}
