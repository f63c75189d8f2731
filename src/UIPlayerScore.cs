/*
 * Shows one player's win count from GameData, then plays Active for the winning player and
 * Inactive for the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerScore : MonoBehaviour
{
    public int      playerNumber;
    private int     score;
    public Animator anim;

    void OnEnable()
    {
        // The 0.1 s delay means UIResults.WinningPlayer, set in UIResults.OnEnable, is read after
        // any enables in the same frame, whatever their order.
        Invoke("UpdateScore", 0.1f);
    }

    void UpdateScore()
    {
        score = GameData.playerWins[playerNumber];
        GetComponent<Text>().text = score.ToString();
        if (UIResults.WinningPlayer == playerNumber)
        {
            anim.Play("Active");
        }
        else
        {
            anim.Play("Inactive");
        }
    }
}
