using UnityEngine;

public class BackgroundManager : MonoBehaviour {
    private int currentBackground;
    public GameObject[] backgroundList;

    //Sets current background to an int based on which Contol Layout Menu we are in
    public void SetBackground(int newBackground) {
        currentBackground = newBackground;
        UpdateBackgrounds();
    }

    //Disables all Background objects except currently active background
    private void UpdateBackgrounds() {
        int numBackgrounds = backgroundList.Length;

        for (int i = 0; i < numBackgrounds; i++) {
            backgroundList[i].SetActive(false);
        }
        // All backgrounds are disabled first so exactly one stays active. newBackground must be a
        // valid index into backgroundList, or this throws.
        backgroundList[currentBackground].SetActive(true);
    }
}
