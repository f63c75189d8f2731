/*
 * Switches the UI between pointer and navigation modes whenever Rewired reports a different type
 * of last-active controller. Each frame it remembers the last non-null selection. Joystick or
 * keyboard hides the cursor, disables this object's GraphicRaycaster and reselects that remembered
 * object. Mouse or any other type does the reverse and clears the selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EventSystemInputSelector : MonoBehaviour {
    private GameObject previousGameObject;
    private Rewired.ControllerType previousController;

    // Update is called once per frame
    void Update() {
        CheckSelection();

        Rewired.Controller currentController = Rewired.ReInput.controllers.GetLastActiveController();

        // The switch runs only when the type changes, so the selection is not forced every frame;
        // previousController is updated after the switch.
        if ( currentController != null && previousController != currentController.type ) {
            switch ( currentController.type ) {
                case Rewired.ControllerType.Joystick:
                    SetMouseInput( false );
                    ShowSelection( true );
                    break;

                case Rewired.ControllerType.Keyboard:
                    SetMouseInput( false );
                    ShowSelection( true );
                    break;

                case Rewired.ControllerType.Mouse:
                    SetMouseInput( true );
                    ShowSelection( false );
                    break;

                default:
                    SetMouseInput( true );
                    ShowSelection( false );
                    break;
            }

            previousController = currentController.type;
        }
    }

    private void ShowSelection( bool value ) {
        if ( value == true ) {
            ExecuteEvents.Execute( previousGameObject, new BaseEventData( EventSystem.current ), ExecuteEvents.selectHandler );
            EventSystem.current.SetSelectedGameObject( previousGameObject );
        }
        else {
            // Clearing the selection leaves previousGameObject intact, because CheckSelection
            // ignores null, so the next keyboard or joystick input restores it.
            EventSystem.current.SetSelectedGameObject( null );
        }
    }

    private void SetMouseInput( bool value ) {
        Cursor.visible = value;
        GetComponent<GraphicRaycaster>().enabled = value;
    }

    private void CheckSelection() {
        if ( EventSystem.current.currentSelectedGameObject != null ) {
            previousGameObject = EventSystem.current.currentSelectedGameObject;
        }
    }
}
