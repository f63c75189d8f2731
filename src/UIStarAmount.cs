/*
 * Star meter for one player. Awake spawns GameData.maxStarCount stars as children. Each frame,
 * playerPoints[playerNumber] of them are coloured active, filling from the first child, or from
 * the last with reverseOrder. OnClose fires once when the points come within one of the maximum,
 * and fires again only after they drop back below.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIStarAmount : MonoBehaviour
{
    public int              playerNumber;
    public UnityEvent       OnClose;

    [Header("Stars")]
    public GameObject       starPrefab;
    public bool             reverseOrder;
    private bool            flagThrown;
    public Color            activeColor = Color.white;
    public Color            inactiveColor = new Color(255, 255, 255, 0.25f);

    void Awake()
    {
        for (int i = 0; i < GameData.maxStarCount; i++)
        {
            GameObject go = Instantiate(starPrefab, transform.position, transform.rotation);
            go.transform.SetParent(transform);
            go.transform.localScale = new Vector3(1,1,1);
            go.name = "Star " + i;
        }
    }

    private void Update()
    {
        // The threshold is maxStarCount - 1: with 5 stars, OnClose fires on reaching 4 points.
        if(GameData.playerPoints[playerNumber] >= GameData.maxStarCount - 1)
		{
            if (!flagThrown)
			{
                OnClose.Invoke();
                // flagThrown limits OnClose to one call per approach; it clears only when points
                // fall below the threshold.
                flagThrown = true;
			}
        }
        else
		{
            flagThrown = false;
		}
        ChangeStarColors(reverseOrder);
    }

    void ChangeStarColors(bool isReversed)
    {
        if(isReversed == true)
		{
            // Reverse example: with 5 stars and 2 points, children 0 to 2 go inactive and children
            // 4 and 3 go active.
            for(int i = 0; i < GameData.maxStarCount - GameData.playerPoints[playerNumber]; i++)
            {
                transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().color = inactiveColor;
            }
            for(int i = GameData.maxStarCount - 1; i > GameData.maxStarCount - GameData.playerPoints[playerNumber] - 1; i--)
            {
                transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().color = activeColor;
            }
        }
        else
        {
            for(int i = 0; i < GameData.playerPoints[playerNumber]; i++)
            {
                transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().color = activeColor;
            }
            for(int i = GameData.playerPoints[playerNumber]; i < GameData.maxStarCount; i++)
            {
                transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().color = inactiveColor;
            }
        }
    }
}
