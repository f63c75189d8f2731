/*
 * Empty component used as the type of UILevels' segment prefab field; it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelsObject : MonoBehaviour
{
}
