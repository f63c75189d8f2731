/*
 * When enabled, sets which button the level-select menu focuses first, using the static index that
 * UILevelManager writes. An index of 0 or more picks that level button, and -1 picks the random
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelSelectSelector : MonoBehaviour
{
    public Button[]     levelButtons;
    public Button       randomButton;
    public static int   currentLevelIndex = 0;

    private MenuSystemObject manager;

    private void Awake()
    {
        manager = GetComponent<MenuSystemObject>();
    }

    void OnEnable()
    {
        if(currentLevelIndex >= 0)
        {
            manager.firstSelection = levelButtons[currentLevelIndex];
        }
        else
        {
            manager.firstSelection = randomButton;
        }
    }
}
