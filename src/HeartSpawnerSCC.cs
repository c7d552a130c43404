/*
 * Keeps hearts on platforms while the manager reports fewer than two lives. Each frame, any
 * platform with no children gets a coroutine that waits two seconds and then spawns a heart above
 * it, parented to that platform. A per-platform flag in isSpawning stops a second coroutine from
 * starting while one is waiting. EndGame stops waiting spawns, clears the flags and destroys every
 * tracked heart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeartSpawnerSCC : MonoBehaviour
{
    public GameObject heartPrefab;
    public Transform[] platforms;
    public SuperChobuChanManager superChobuChanManager;
    public List<GameObject> spawnedHearts = new List<GameObject>();

    private Dictionary<Transform, bool> isSpawning = new Dictionary<Transform, bool>();

    void Update()
    {


        // Lives are checked only when a spawn starts; a spawn already waiting still completes even
        // if lives rise.
        if (superChobuChanManager.playerLives < 2)
        {
            foreach (Transform platform in platforms)
            {
                if (!HasHeart(platform))
                {
                    if (!isSpawning.ContainsKey(platform) || !isSpawning[platform])
                    {
                        StartCoroutine(WaitAndSpawn(platform));
                    }
                }
            }

        }
    }

    /// <summary>
    /// Any child counts, not only hearts, so another object parented to a platform also blocks a
    /// heart there.
    /// </summary>
    bool HasHeart(Transform platform)
    {
        // Check if there is a prefab on the platform
        return platform.childCount > 0;
    }

    bool IsSpawning(Transform platform)
    {
        // Check if there is a prefab already spawning on the platform
        return spawnedHearts.Exists(heart => heart.transform.parent == platform);
    }

    public void EndGame()
    {
        // Spawns still waiting are stopped, so no heart appears after the game ends.
        StopAllCoroutines();
        isSpawning.Clear();
        // Destroy spawned hearts
        foreach (var heart in spawnedHearts)
        {
            Destroy(heart);
        }
        spawnedHearts.Clear();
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
        float platformWidth = platform.localScale.x;
        float platformHeight = platform.localScale.y;

        // For a platform at x 5 with width 2, x falls in [4, 6]; a height of 0.5 puts the heart 2
        // units above the platform centre.
        float randomOffsetX = UnityEngine.Random.Range(-platformWidth / 2, platformWidth / 2);
        float spawnOffsetY = platformHeight * 4f;

        Vector3 spawnPosition = new Vector3(platform.position.x + randomOffsetX, platform.position.y + spawnOffsetY, platform.position.z);

        GameObject spawnedHeart = Instantiate(heartPrefab, spawnPosition, Quaternion.identity);
        spawnedHeart.transform.parent = platform; // Set parent as the platform
        spawnedHearts.Add(spawnedHeart);
        return spawnedHeart;
    }
}
