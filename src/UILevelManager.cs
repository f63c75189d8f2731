/*
 * Menu-facing wrapper over LevelManager and BackgroundManager. Choosing a level sets both to the
 * same index and records it for the level-select screen. A static flag remembers whether the
 * choice was random, so a replay can draw a new random level.
 */
using UnityEngine;

public class UILevelManager : MonoBehaviour
{
    public LevelManager     lvlManager;
    public BackgroundManager bgManager;

    private static bool     isRandom = false;

    public void ChangeLevel(int levelNumber)
    {
        if (lvlManager != null)
        {
            lvlManager.SetLevelNumber(levelNumber);
        }
        
        if(bgManager != null)
        {
            bgManager.SetBackground(levelNumber);
        }

        UILevelSelectSelector.currentLevelIndex = levelNumber;
        isRandom = false;
    }

    public void ChooseRandomLevel()
    {
        // Random.Range with ints excludes the upper bound, giving indices 0 to length - 1.
        int index = Random.Range(0, bgManager.backgroundList.Length);
        ChangeLevel(index);
        // -1 makes UILevelSelectSelector focus the random button; this must follow ChangeLevel,
        // which writes the drawn index.
        UILevelSelectSelector.currentLevelIndex = -1;
        // Set after ChangeLevel because ChangeLevel clears it.
        isRandom = true;
    }

    public void CreateLevel()
    {
        if (lvlManager == null)
        {
            return;
        }
        lvlManager.CreateLevel();
    }

    public void ResetLevel()
    {
        if (lvlManager == null)
        {
            return;
        }
        lvlManager.ResetLevelsForUI();
        lvlManager.CreateLevel();
    }

    public void QuitLevel()
    {
        if (lvlManager == null)
        {
            return;
        }
        lvlManager.ResetLevelsForUI();
    }

    public void ReplayLevel()
    {
        if (isRandom)
        {
            // A random run draws a fresh level before rebuilding; a chosen level is rebuilt
            // unchanged.
            ChooseRandomLevel();
        }
        CreateLevel();
    }
}
