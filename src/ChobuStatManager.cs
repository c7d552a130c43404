using UnityEngine;

/// <summary>
/// The pet's stats. Hunger and energy stay between 0 and their maximum and each falls by one every
/// decayInterval seconds; the pet is sad while either is below 3.
/// </summary>
public class ChobuStatManager : MonoBehaviour
{
    [Header("Money and XP")]
    public float playerMoney;
    public float playerXP;
    public int xpToNextLevel = 100;
    public int playerLevel = 1;
    [Header("Needs")]
    public int playerHunger;
    public int maxHunger = 10;
    public int playerEnergy;
    public int maxEnergy = 10;
    public bool isSad;
    public float decayInterval = 60f;
    private float decayTimer;

    void Start()
    {
        UpdateMood();
    }

    void Update()
    {
        decayTimer += Time.deltaTime;
        if (decayTimer >= decayInterval)
        {
            decayTimer = 0f;
            ChangePlayerHunger(-1);
            ChangePlayerEnergy(-1);
        }
    }

    public void ChangePlayerMoney(float amount)
    {
        playerMoney += amount;
    }

    /// <summary>
    /// Each time XP reaches xpToNextLevel that much is taken off and the level rises, so a large
    /// gain can raise several levels at once.
    /// </summary>
    public void ChangePlayerXP(float amount)
    {
        playerXP += amount;
        while (playerXP >= xpToNextLevel)
        {
            playerXP -= xpToNextLevel;
            playerLevel++;
        }
    }

    public void ChangePlayerHunger(int amount)
    {
        playerHunger = Mathf.Clamp(playerHunger + amount, 0, maxHunger);
        UpdateMood();
    }

    public void ChangePlayerEnergy(int amount)
    {
        playerEnergy = Mathf.Clamp(playerEnergy + amount, 0, maxEnergy);
        UpdateMood();
    }

    // Below 3 is where the status bars turn red.
    void UpdateMood()
    {
        isSad = playerHunger < 3 || playerEnergy < 3;
    }
}
