using UnityEngine;
using TMPro;

/// <summary>
/// Lives and score of Super Chobu Chan. A coin scores one and is also money for the pet. Losing the
/// last life ends the run and sets everything back for the next one.
/// </summary>
public class SuperChobuChanManager : MonoBehaviour
{
    [Header("Lives")]
    public int playerLives;
    public GameObject[] heartIcons; // One icon per life, in order
    [Header("Score")]
    public int score;
    public TextMeshProUGUI scoreText;
    [Header("References")]
    public ChobuStatManager chobuStatManager;
    public CoinSpawnerSCC coinSpawnerSCC;
    public HeartSpawnerSCC heartSpawnerSCC;
    public DoorControllerSCC doorControllerSCC;

    void Start()
    {
        playerLives = heartIcons.Length;
        UpdateScoreText();
    }

    public void ChangeScore(int amount)
    {
        score += amount;
        chobuStatManager.ChangePlayerMoney(amount);
        UpdateScoreText();
    }

    public void ChangeLife(int amount)
    {
        playerLives = Mathf.Clamp(playerLives + amount, 0, heartIcons.Length);
    }

    /// <summary>
    /// Called after ChangeLife(1), so the newest life's icon is the one at playerLives - 1.
    /// </summary>
    public void AddHeart()
    {
        heartIcons[playerLives - 1].SetActive(true);
    }

    /// <summary>
    /// Called after ChangeLife(-1), so the lost life's icon is the one at playerLives.
    /// </summary>
    public void LoseHeart()
    {
        heartIcons[playerLives].SetActive(false);
        if (playerLives == 0)
        {
            EndRun();
        }
    }

    void EndRun()
    {
        coinSpawnerSCC.EndGame();
        heartSpawnerSCC.EndGame();
        doorControllerSCC.TeleportToStartDoor();
        foreach (EnemyControllerSCC enemy in FindObjectsOfType<EnemyControllerSCC>())
        {
            enemy.ResetPosition();
        }

        playerLives = heartIcons.Length;
        foreach (GameObject heartIcon in heartIcons)
        {
            heartIcon.SetActive(true);
        }
        score = 0;
        UpdateScoreText();
    }

    void UpdateScoreText()
    {
        scoreText.text = score.ToString();
    }
}
