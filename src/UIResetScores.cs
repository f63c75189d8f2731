/*
 * Resets GameData's win counts each time this object is enabled.
 */
using UnityEngine;

public class UIResetScores : MonoBehaviour
{
	void OnEnable()
	{
        ResetScores();	
	}

    private void ResetScores()
    {
        GameData.ResetWins();
    }
}
