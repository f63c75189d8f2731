/*
 * Cycles a single collectible star among this object's children: while none is active a timer
 * runs, a preview effect marks the chosen spot two seconds before the star appears, and collecting
 * it scores a point for a player and restarts the cycle. PreviewNewStar must run before
 * SpawnNewStar or CollectedStar, since both use the star it picks. The active and previewing flags
 * are static, so they are shared by every instance and read through IsStarActive and
 * IsStarAppearing. StartStarManager rebuilds the star list and particle objects for a new round.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarManager : MonoBehaviour
{
    public float starTimer = 2.0f;

    private List<GameObject> starList = new List<GameObject>();

    private static bool starIsActive = false;
    private GameObject activeStar;
    private static bool isPreviewing = false;
    private float timer = 0;
    private int previousStarNumber = -1;

    public AudioSource starGetSound;
    public AudioSource starSpawnSound;

    private GameObject playerOneCollectParticleObject;
    private GameObject playerTwoCollectParticleObject;
    private ParticleSystem collectParticle;

    private GameObject playerOneWinParticleObject;
    private GameObject playerTwoWinParticleObject;
    private ParticleSystem winParticle;

    private GameObject starPreviewParticleObject;
    private ParticleSystem starPreviewParticle;

    // Use this for initialization
    void Start()
    {

        // Every direct child is a possible star spot and starts hidden.
        foreach (Transform star in gameObject.transform)
        {
            starList.Add(star.gameObject);
            star.gameObject.SetActive(false);
            
        }

        playerOneCollectParticleObject = Instantiate(GameData.PlayerOneCollectParticlePrefab);
        playerTwoCollectParticleObject = Instantiate(GameData.PlayerTwoCollectParticlePrefab);
        // Holds player one's effect until a collect swaps it for the collecting player.
        collectParticle = playerOneCollectParticleObject.GetComponent<ParticleSystem>();

        playerOneWinParticleObject = Instantiate(GameData.PlayerOneWinParticlePrefab);
        playerTwoWinParticleObject = Instantiate(GameData.PlayerTwoWinParticlePrefab);

        starPreviewParticleObject = Instantiate(GameData.StarPreviewParticlePrefab);
        starPreviewParticle = starPreviewParticleObject.GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!starIsActive)
        {
            timer += Time.deltaTime;

            // With starTimer 5 the preview plays at 3 s and the star spawns at 5 s; with the
            // default 2 the preview plays on the first frame. The else means the spawn check is
            // skipped on the frame the preview starts, and spawning waits while the round has
            // ended even as the timer keeps counting.
            if(timer >= starTimer - 2.0f && !isPreviewing)
            {                
                PreviewNewStar();
                isPreviewing = true;
            }
            else if (timer >= starTimer && !GameData.roundEnd)
            {
                // The timer stops while a star is active, so after collection the next countdown
                // starts from zero.
                timer = 0;
                SpawnNewStar();
                isPreviewing = false;
            }
        }
        
    }

    /// <summary>
    /// playerNumber indexes GameData.playerPoints and picks the effects, with 0 and 1 having their
    /// own. Reaching GameData.maxStarCount plays the win effect at the star instead of the collect
    /// effect.
    /// </summary>
    public void CollectedStar(int playerNumber)
    {
        GameData.playerPoints[playerNumber]++;
        if (GameData.playerPoints[playerNumber] >= GameData.maxStarCount)
        {
            switch (playerNumber)
            {
                case 0: winParticle = playerOneWinParticleObject.GetComponent<ParticleSystem>();
                    playerOneWinParticleObject.transform.position = activeStar.transform.position;
                    break;


                case 1: winParticle = playerTwoWinParticleObject.GetComponent<ParticleSystem>();
                    playerTwoWinParticleObject.transform.position = activeStar.transform.position;
                    break;
            }
            winParticle.Play();
        }
        else
        {
            switch (playerNumber)
            {
                case 0: collectParticle = playerOneCollectParticleObject.GetComponent<ParticleSystem>();
                    playerOneCollectParticleObject.transform.position = activeStar.transform.position;
                    break;


                case 1: collectParticle = playerTwoCollectParticleObject.GetComponent<ParticleSystem>();
                    playerTwoCollectParticleObject.transform.position = activeStar.transform.position;
                    break;
            }
            collectParticle.Play();
        }
        starGetSound.Play();
        
        // Clearing the flag lets Update resume the timer toward the next preview.
        starIsActive = false;
        activeStar.SetActive(false);
    }

    private void PreviewNewStar()
    {
        int starNumber = -1;
        int count = 0;
        // Re-rolls to avoid repeating the last spot, giving up after 50 tries so a single-child
        // list still ends (and repeats that spot).
        do
        {
            starNumber = Random.Range(0, starList.Count);
            count++;
        } while (starNumber == previousStarNumber && count < 50);

        starPreviewParticleObject.transform.position = starList[starNumber].transform.position;
        starPreviewParticle.Play();
        
        // The star is chosen here but stays hidden until SpawnNewStar enables it.
        activeStar = starList[starNumber];
        previousStarNumber = starNumber;
    }

    private void SpawnNewStar()
    {     
        activeStar.SetActive(true);
        starIsActive = true;
        starSpawnSound.Play();
    }

    public static bool IsStarAppearing()
    {
        return isPreviewing;
    }

    public static bool IsStarActive()
    {
        return starIsActive;
    }

    /// <summary>
    /// Old particle objects are destroyed and recreated and both static flags reset, so a new round
    /// begins with no star active or previewing; timer and previousStarNumber are kept.
    /// </summary>
    public void StartStarManager()
    {
        starList.Clear();
        starIsActive = false;

        foreach (Transform star in gameObject.transform)
        {
            starList.Add(star.gameObject);
            star.gameObject.SetActive(false);

        }
        
        Destroy(playerOneCollectParticleObject);
        Destroy(playerTwoCollectParticleObject);
        Destroy(playerOneWinParticleObject);
        Destroy(playerTwoWinParticleObject);
        Destroy(starPreviewParticleObject);
        playerOneCollectParticleObject = Instantiate(GameData.PlayerOneCollectParticlePrefab);
        playerTwoCollectParticleObject = Instantiate(GameData.PlayerTwoCollectParticlePrefab);
        collectParticle = playerOneCollectParticleObject.GetComponent<ParticleSystem>();

        playerOneWinParticleObject = Instantiate(GameData.PlayerOneWinParticlePrefab);
        playerTwoWinParticleObject = Instantiate(GameData.PlayerTwoWinParticlePrefab);

        starPreviewParticleObject = Instantiate(GameData.StarPreviewParticlePrefab);
        starPreviewParticle = starPreviewParticleObject.GetComponent<ParticleSystem>();

        isPreviewing = false;
    }
}
