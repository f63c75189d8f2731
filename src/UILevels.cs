/*
 * Segmented level bar. Awake spawns maxLevel segment images under levelRect, and the first
 * currentValue of them are drawn in activeColor. IncreaseLevel and DecreaseLevel step the value
 * with wrap-around and raise events, while SetLevel changes it without raising any.
 */
using UnityEngine;
using UnityEngine.Events;

public class UILevels : MonoBehaviour
{
    [Header("Levels Object")]
    public UILevelsObject   levelsObjectPrefab;
    public RectTransform    levelRect;

    [Header("Value")]
    [Range(1, 20)]
    public int  maxLevel = 1;
    [Range(1, 20)]
    public int  currentValue = 1;
    [Range(0, 20)]
    public int  minLevel;

    public UnityEvent   OnIncrease;
    public UnityEvent   OnDecrease;

    public Color    activeColor = Color.white;
    public Color    inactiveColor = Color.gray;

    private void Awake()
    {
        for(int i = 0; i < maxLevel; i++)
        {
            // Spawned at this object's pose, then reparented; localScale is reset because
            // SetParent keeps the world transform by default.
            GameObject go = Instantiate(levelsObjectPrefab.gameObject, transform.position, transform.rotation);
            go.transform.SetParent(levelRect);
            go.transform.localScale = new Vector3(1, 1, 1);
            go.name = "Level " + i;
            go.GetComponent<UnityEngine.UI.Image>().color = inactiveColor;
        }
        UpdateLevels();
    }

    private void UpdateLevels()
    {
        // The childCount checks skip indices that have no segment under levelRect.
        for(int i = 0; i < currentValue; i++)
        {
            if (i < levelRect.childCount)
            {
                levelRect.GetChild(i).GetComponent<UnityEngine.UI.Image>().color = activeColor;
            }
        }
        for(int i = currentValue; i < maxLevel; i++)
        {
            if (i < levelRect.childCount)
            {
                levelRect.GetChild(i).GetComponent<UnityEngine.UI.Image>().color = inactiveColor;
            }
        }
    }

    public void IncreaseLevel()
    {
        currentValue++;
        if (currentValue > maxLevel)
        {
            // Stepping past max wraps to minLevel: with min 0 and max 5, up from 5 lands on 0,
            // which UIAudioManager treats as muted.
            currentValue = minLevel;
        }
        // Listeners run before the redraw and already see the new currentValue.
        OnIncrease.Invoke();
        UpdateLevels();
    }

    public void DecreaseLevel()
    {
        currentValue--;
        if (currentValue < minLevel)
        {
            // Stepping below min wraps to max: with min 0 and max 5, down from 0 goes to 5.
            currentValue = maxLevel;
        }
        OnDecrease.Invoke();
        UpdateLevels();
    }

    /// <summary>
    /// Out-of-range targets are ignored; this redraws segments but raises no events.
    /// </summary>
    public void SetLevel(int targetLevel)
    {
        if(targetLevel >= minLevel && targetLevel <= maxLevel)
        {
            currentValue = targetLevel;
            UpdateLevels();
        }
    }
}
