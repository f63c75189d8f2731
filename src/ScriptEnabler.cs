/*
 * Switches a set of behaviours on or off together. Enabling also gives UI focus to one selectable:
 * it runs that object's select handlers directly, then makes it the EventSystem's selected object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScriptEnabler : MonoBehaviour
{
    [SerializeField]
    private MonoBehaviour[] scripts;
    public Selectable selectThis;

    public void EnableScripts()
    {
        for (int i = 0; i < scripts.Length; i++)
        {
            scripts[i].enabled = true;
        }
        ExecuteEvents.Execute(selectThis.gameObject, new BaseEventData(EventSystem.current), ExecuteEvents.selectHandler);
        EventSystem.current.SetSelectedGameObject(selectThis.gameObject);
    }

    public void DisableScripts()
    {
        for (int i = 0; i < scripts.Length; i++)
        {
            scripts[i].enabled = false;
        }
    }
}
