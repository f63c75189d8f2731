using UnityEngine;

/// <summary>
/// Layered music: part 1 is the base loop, and parts 2 and 3 play over it.
/// </summary>
public class MusicManager : MonoBehaviour
{
    [SerializeField]
    private AudioSource part1;
    [SerializeField]
    private AudioSource part2;
    [SerializeField]
    private AudioSource part3;
    /// <summary>
    /// Static copies so the static calls reach the parts.
    /// </summary>
    private static AudioSource Part2, Part3;

    private void Awake()
    {
        Part2 = part2;
        Part3 = part3;
        part1.Play();
    }

    public static void StartPart2()
    {
        if (!Part2.isPlaying)
        {
            Part2.Play();
        }
    }

    public static void StartPart3()
    {
        if (!Part3.isPlaying)
        {
            Part3.Play();
        }
    }

    public static void EndParts()
    {
        Part2.Stop();
        Part3.Stop();
    }
}
