using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps at most maxHerbs herbs in the field, adding one every herbSpawnTime seconds while the
/// component is enabled.
/// </summary>
public class HerbSpawner : MonoBehaviour
{
    public GameObject herbPrefab; // The herb prefab to spawn

    public float herbSpawnTime = 1f; // The time in seconds between each herb spawn

    public SpriteRenderer squareSprite; // The square sprite on screen
    public Transform herbParent; // The parent object for spawned herbs

    /// <summary>
    /// Only CollectHerb lowers this count, so spawning stops at maxHerbs until herbs are collected
    /// through it.
    /// </summary>
    public int herbsSpawned = 0; // Track the number of herbs currently spawned
    private Coroutine spawnCoroutine;

    public ChobuStatManager chobuStatManager; // Reference to the ChobuStatManager script

    public const int maxHerbs = 10; // Maximum number of herbs allowed

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Coroutine to spawn herbs with a delay
    IEnumerator SpawnHerbCoroutine()
    {
        while (true)
        {
            // The wait comes before the spawn, so the first herb appears herbSpawnTime seconds
            // after enabling.
            yield return new WaitForSeconds(herbSpawnTime);
            SpawnHerb();
        }
    }

    // Called when the script instance is enabled
    void OnEnable()
    {
        // The null check stops a second spawn loop from starting while one is already running.
        if (spawnCoroutine == null)
        {
            spawnCoroutine = StartCoroutine(SpawnHerbCoroutine());
        }
    }

    // Called when the script instance is disabled
    void OnDisable()
    {
        if (spawnCoroutine != null)
        {
            StopCoroutine(spawnCoroutine);
            // Clearing the handle lets OnEnable start a new loop when the component is enabled
            // again.
            spawnCoroutine = null;
        }
    }

    // Method to spawn an herb on the square sprite
    void SpawnHerb()
    {
        if (herbsSpawned >= maxHerbs)
        {
            return; // Don't spawn more herbs if the maximum limit is reached
        }

        Bounds squareBounds = squareSprite.bounds;

        // Calculate random position within the square sprite bounds
        float offset = 1f; // The desired offset from the sides
        // This keeps a 1 unit margin inside each edge. A field from -5 to 5 gives x between -4 and
        // 4.
        float randomX = Random.Range(squareBounds.min.x + offset, squareBounds.max.x - offset);
        float randomY = Random.Range(squareBounds.min.y + offset, squareBounds.max.y - offset);

        // Instantiate the herb prefab at the calculated position
        GameObject newHerb = Instantiate(herbPrefab, new Vector3(randomX, randomY, 0f), Quaternion.identity);

        // Set the parent of the new herb as the specified parent object
        if (herbParent != null)
        {
            newHerb.transform.parent = herbParent;
        }

        // Increment the herb count
        herbsSpawned++;
    }

    // Method to collect an herb
    public void CollectHerb()
    {
        // Decrement the herb count
        herbsSpawned--;
        // Each collected herb gives 5 XP.
        chobuStatManager.ChangePlayerXP(5f);
        Debug.Log("XP: " + chobuStatManager.playerXP.ToString() + ", Money: " + chobuStatManager.playerMoney.ToString());
    }
}
