/*
 * Each time it is enabled, shows one randomly chosen string from prompts. Integer Random.Range
 * excludes the upper bound, so every drawn index is valid.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIReadyPrompt : MonoBehaviour
{
    [SerializeField]
    private string[] prompts;

    void OnEnable()
    {
        ChangeText();
    }

    private void ChangeText()
    {
        int index = Random.Range(0, prompts.Length);
        GetComponent<Text>().text = prompts[index];
    }
}
