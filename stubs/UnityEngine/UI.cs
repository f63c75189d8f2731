// Stand-in for the Unity engine's UI, EventSystems and Events parts: selection and the events that
// the game's menus handle, with no layout or drawing.
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Selectable : Behaviour { }

    /// <summary>
    /// Both handlers invoke onClick on every call, unlike Unity, whose Button first checks that it
    /// is active and interactable and, on a click, that the left button was used.
    /// </summary>
    public class Button : Selectable, ISubmitHandler, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnSubmit(BaseEventData eventData)
        {
            onClick.Invoke();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }

    public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);

        public static readonly EventFunction<ISelectHandler> selectHandler = (handler, data) => handler.OnSelect(data);
        public static readonly EventFunction<ISubmitHandler> submitHandler = (handler, data) => handler.OnSubmit(data);
        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (handler, data) => handler.OnPointerEnter((PointerEventData)data);
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (handler, data) => handler.OnPointerClick((PointerEventData)data);

        // Calls the handler on each enabled component of an active target that implements it.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            T[] handlers = target.components.OfType<T>().Where(handler => (handler as Behaviour)?.enabled != false).ToArray();
            foreach (T handler in handlers) functor(handler, eventData);
            return handlers.Length > 0;
        }
    }

    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this) current = null;
        }

        /// <summary>
        /// Only the new object gets a select event, unlike Unity, whose EventSystem also sends a
        /// deselect event to the object that loses the selection.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject) return;
            currentSelectedGameObject = selected;
            ExecuteEvents.Execute(selected, new BaseEventData(this), ExecuteEvents.selectHandler);
        }
    }
}
