using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinSpawnerSCC : MonoBehaviour
{
    public GameObject coinPrefab;
    public Transform[] platforms;
    public bool isGameStarted;
    public ChobuStatManager chobuStatManager;
    
    // Track spawned coins to be able to destroy them later
    public List<GameObject> spawnedCoins = new List<GameObject>();
    private Dictionary<Transform, bool> isSpawning = new Dictionary<Transform, bool>();

    void Update()
    {
        

        // Check if the player has pressed a key to start the game
        if (!isGameStarted && Input.GetKeyDown(KeyCode.Z) && !chobuStatManager.isSad)
        {
            isGameStarted = true;
            StartGame();
        }

        

        // If the game is started, check for empty platforms and spawn new prefabs
        if (isGameStarted)
        {
            // Null entries are removed first so later lookups on coin.transform do not hit
            // destroyed objects.
            spawnedCoins.RemoveAll(item => item == null);
            foreach (Transform platform in platforms)
            {
                if (!HasCoin(platform))
                {
                    // A missing key counts as not spawning, so each empty platform starts at most
                    // one pending respawn at a time.
                    if (!isSpawning.ContainsKey(platform) || !isSpawning[platform])
                    {
                        StartCoroutine(WaitAndSpawn(platform));
                    }
                }
            }
        }
    }

    void StartGame()
    {
        // Spawn prefabs on each platform when the game starts
        foreach (Transform platform in platforms)
        {
            SpawnPrefab(platform);
        }
    }

    /// <summary>
    /// Also stops the respawns still waiting, so no coin appears after the game ends.
    /// </summary>
    public void EndGame()
    {
        // End the game
        isGameStarted = false;
        StopAllCoroutines();
        isSpawning.Clear();

        // Destroy spawned coins
        foreach (var coin in spawnedCoins)
        {
            Destroy(coin);
        }
        spawnedCoins.Clear();
    }

    /// <summary>
    /// Counts any child at all, so other objects parented to the platform also stop spawning.
    /// </summary>
    bool HasCoin(Transform platform)
    {
        // Check if there is a prefab on the platform
        return platform.childCount > 0;
    }

    bool IsSpawning(Transform platform)
    {
        // Check if there is a prefab already spawning on the platform
        return spawnedCoins.Exists(coin => coin.transform.parent == platform);
    }

    IEnumerator WaitAndSpawn(Transform platform)
    {
        isSpawning[platform] = true;
        yield return new WaitForSeconds(2f); // Wait for 2 seconds
        SpawnPrefab(platform);
        isSpawning[platform] = false;
    }

    GameObject SpawnPrefab(Transform platform)
    {
        // Uses the scale as the size, which assumes the platform sprite is one unit wide and tall.
        float platformWidth = platform.localScale.x;
        float platformHeight = platform.localScale.y;

        float randomOffsetX = UnityEngine.Random.Range(-platformWidth / 2, platformWidth / 2);
        float spawnOffsetY = platformHeight * 4f; // Adjusted for clearer spawn above platform

        Vector3 spawnPosition = new Vector3(platform.position.x + randomOffsetX, platform.position.y + spawnOffsetY, platform.position.z);

        GameObject spawnedCoin = Instantiate(coinPrefab, spawnPosition, Quaternion.identity);
        // Parenting is what HasCoin relies on to see the platform as filled.
        spawnedCoin.transform.parent = platform; // Set parent as the platform
        spawnedCoins.Add(spawnedCoin);
        return spawnedCoin;
    }
}
