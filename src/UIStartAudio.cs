/*
 * Tells MusicManager which music part to play. Part1 starts part 2, Part2 starts part 3, and
 * neither ends the parts; with both set, both calls run in that order. It runs on enable unless
 * StartOnEnable is off.
 */
using UnityEngine;

public class UIStartAudio : MonoBehaviour
{
    public bool Part1;
    public bool Part2;
    public bool StartOnEnable = true;

    void OnEnable()
    {
        if(StartOnEnable)
        {
            ChangeMusic();
        }
    }

    public void ChangeMusic()
    {
        if(Part1)
        {
            MusicManager.StartPart2();
        }
        if (Part2)
        {
            MusicManager.StartPart3();
        }
        if(!Part1 && !Part2)
        {
            MusicManager.EndParts();
        }
    }
}
