/*
 * Plays the select, submit or cancel sound of the nearest UIAudioManager for UI events on this
 * object. Pointer hover and click reuse the select and submit paths, so mouse and controller
 * navigation sound the same.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIAudioItem : MonoBehaviour, ISelectHandler, ISubmitHandler, IPointerEnterHandler, IPointerClickHandler
{
    private UIAudioManager manager;
    public bool isCancel;

    void Awake()
    {
        // GetComponentInParent also checks this object, so the manager may sit here or on any
        // ancestor.
        manager = GetComponentInParent<UIAudioManager>();
    }

    public void OnSelect(BaseEventData eventData)
    {
        manager.PlaySelect();
    }

    public void OnSubmit(BaseEventData eventData)
    {
        // A cancel item plays the cancel sound on submit or click instead of the submit sound.
        if (isCancel)
        {
            manager.PlayCancel();
        }
        else
        {
            manager.PlaySubmit();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        OnSelect(eventData);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnSubmit(eventData);
    }
}
