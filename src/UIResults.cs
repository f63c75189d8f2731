/*
 * When enabled, shows the winning player's sprite and number, publishes the winner in
 * WinningPlayer for UIPlayerScore, and resets the levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIResults : MonoBehaviour
{
    public Sprite[]     playerSprites;
    public Text         playerNumberText;
    public Image        playerWinning;
    public static int   WinningPlayer;

    void OnEnable()
    {
        UpdateWinner();
        LevelManager.ResetLevels();
    }

    void UpdateWinner()
    {
        // With winningPlayer at -1 the sprite is left as it was, but the text still reads "Player
        // 0".
        if(GameData.winningPlayer > -1)
        {
            playerWinning.sprite = playerSprites[GameData.winningPlayer];
        }
        playerNumberText.text = "Player " + (GameData.winningPlayer + 1);
        WinningPlayer = GameData.winningPlayer;
    }
}
