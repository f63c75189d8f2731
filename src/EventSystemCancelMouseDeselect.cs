/*
 * Each frame this remembers the last non-null UI selection and restores it on any mouse button
 * release, so clicking empty space cannot leave nothing selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemCancelMouseDeselect : MonoBehaviour {
    private GameObject previousGameObject;

    // Update is called once per frame
    void Update() {
        CheckSelection();

        // This runs after CheckSelection, so an object that a click has just selected is stored
        // first and then kept.
        if ( Input.GetMouseButtonUp( 0 ) || Input.GetMouseButtonUp( 1 ) || Input.GetMouseButtonUp( 2 ) ) {
            ExecuteEvents.Execute( previousGameObject, new BaseEventData( EventSystem.current ), ExecuteEvents.selectHandler );
            EventSystem.current.SetSelectedGameObject( previousGameObject );
        }

    }

    private void CheckSelection() {
        if ( EventSystem.current.currentSelectedGameObject != null ) {
            previousGameObject = EventSystem.current.currentSelectedGameObject;
        }
    }
}
