using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Builds the chosen level, starts its round and ends the round when a player reaches maxStarCount.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public GameObject[]     levels;
    public StarManager      starManager;
    public UnityEvent       OnRoundEnd;

    private int levelNumber;
    /// <summary>
    /// Static so the static ResetLevels reaches every level built.
    /// </summary>
    private static List<GameObject> builtLevels = new List<GameObject>();

    public void SetLevelNumber(int number)
    {
        levelNumber = number;
    }

    public void CreateLevel()
    {
        builtLevels.Add(Instantiate(levels[levelNumber]));
        for (int i = 0; i < GameData.playerPoints.Length; i++)
        {
            GameData.playerPoints[i] = 0;
        }
        GameData.roundEnd = false;
        GameData.winningPlayer = -1;
        starManager.StartStarManager();
    }

    public void ResetLevelsForUI()
    {
        ResetLevels();
    }

    public static void ResetLevels()
    {
        foreach (GameObject level in builtLevels)
        {
            Destroy(level);
        }
        builtLevels.Clear();
    }

    void Update()
    {
        if (GameData.roundEnd)
        {
            return;
        }
        for (int i = 0; i < GameData.playerPoints.Length; i++)
        {
            if (GameData.playerPoints[i] >= GameData.maxStarCount)
            {
                // roundEnd keeps the round from ending twice.
                GameData.roundEnd = true;
                GameData.winningPlayer = i;
                GameData.playerWins[i]++;
                OnRoundEnd.Invoke();
                return;
            }
        }
    }
}
