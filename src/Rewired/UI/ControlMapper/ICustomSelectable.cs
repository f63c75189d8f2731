/*
 * Contract for a UI selectable that adds a disabled-highlighted look (sprite, color or animation
 * trigger), per-direction automatic navigation switches and a cancel event on top of Unity's
 * cancel handling.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Rewired.UI.ControlMapper
{
    public interface ICustomSelectable : ICancelHandler
    {
        Sprite disabledHighlightedSprite { get; set; }
        Color disabledHighlightedColor { get; set; }
        string disabledHighlightedTrigger { get; set; }
        bool autoNavUp { get; set; }
        bool autoNavDown { get; set; }
        bool autoNavLeft { get; set; }
        bool autoNavRight { get; set; }
        event UnityAction CancelEvent;
    }
}
