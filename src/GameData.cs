using UnityEngine;

/// <summary>
/// The match state that the scripts read, and the particle prefabs that StarManager instantiates.
/// </summary>
public class GameData : MonoBehaviour
{
    public static int[]     playerPoints = new int[2];
    public static int[]     playerWins = new int[2];
    public static int       maxStarCount = 5;
    public static int       winningPlayer = -1;
    // No round is played until LevelManager.CreateLevel starts one.
    public static bool      roundEnd = true;
    public static bool      isPaused;

    public static GameObject PlayerOneCollectParticlePrefab, PlayerTwoCollectParticlePrefab;
    public static GameObject PlayerOneWinParticlePrefab, PlayerTwoWinParticlePrefab;
    public static GameObject StarPreviewParticlePrefab;

    [Header("Particles")]
    [SerializeField]
    private GameObject playerOneCollectParticle, playerTwoCollectParticle;
    [SerializeField]
    private GameObject playerOneWinParticle, playerTwoWinParticle;
    [SerializeField]
    private GameObject starPreviewParticle;

    private void Awake()
    {
        // A scene can't set statics, so the inspector's prefabs are copied into them.
        PlayerOneCollectParticlePrefab = playerOneCollectParticle;
        PlayerTwoCollectParticlePrefab = playerTwoCollectParticle;
        PlayerOneWinParticlePrefab = playerOneWinParticle;
        PlayerTwoWinParticlePrefab = playerTwoWinParticle;
        StarPreviewParticlePrefab = starPreviewParticle;
    }

    /// <summary>
    /// Pauses or resumes; Time is left alone so the menus' timers run on.
    /// </summary>
    public static void PauseGame()
    {
        isPaused = !isPaused;
    }

    public static void ResetWins()
    {
        for (int i = 0; i < playerWins.Length; i++)
        {
            playerWins[i] = 0;
        }
    }
}
