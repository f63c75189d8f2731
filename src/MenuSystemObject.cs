using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One menu of the MenuSystemManager, named by its GameObject.
/// </summary>
public class MenuSystemObject : MonoBehaviour
{
    public Selectable firstSelection;
}
