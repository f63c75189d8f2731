/*
 * On enable, schedules a switch to the named menu after delay seconds, firing OnSwitch just before
 * the switch. Disabling the object first cancels the pending switch.
 */
using UnityEngine;
using UnityEngine.Events;

public class UIMenuAutoSwitcher : MonoBehaviour
{
    public string       targetMenu;
    public float        delay;
    private MenuSystemManager manager;

    public UnityEvent   OnSwitch;

    private void Awake()
    {
        manager = GetComponentInParent<MenuSystemManager>();
    }

    void OnEnable()
    {
        Invoke("SwitchMenu", delay);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    private void SwitchMenu()
    {
        OnSwitch.Invoke();
        manager.SwitchMenu(targetMenu);
    }
}
