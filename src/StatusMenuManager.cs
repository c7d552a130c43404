/*
 * Each frame, copies the stats in chobuStatManager onto the status screen: XP, XP still needed,
 * level and money as text, plus three fill bars whose colour turns red when energy or hunger drops
 * below 3.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StatusMenuManager : MonoBehaviour
{
    public ChobuStatManager chobuStatManager;
    public Image happyBar;
    public Image hungryBar;
    public Image energyBar;
    public TextMeshProUGUI xpText;
    public TextMeshProUGUI xpToNext;
    public TextMeshProUGUI levelText;
    public TextMeshProUGUI moneyText;

    void Update()
    {
        xpText.text = chobuStatManager.playerXP.ToString();
        // Whole XP left, floored and never below zero: 100 needed with 37.6 earned shows 63.
        int xpToNextLevel = Mathf.Max(0, chobuStatManager.xpToNextLevel - Mathf.FloorToInt(chobuStatManager.playerXP));
        xpToNext.text = xpToNextLevel.ToString();
        levelText.text = chobuStatManager.playerLevel.ToString();
        moneyText.text = chobuStatManager.playerMoney.ToString();

        UpdateBars();
    }

    private void UpdateBars()
    {
        // Happiness is energy plus hunger over 20, so 6 and 8 fill it to 0.7; the other two bars
        // scale each stat over 10.
        happyBar.fillAmount = Mathf.Clamp01((chobuStatManager.playerEnergy + chobuStatManager.playerHunger) / 20f);

        if (chobuStatManager.playerEnergy < 3)
        {
            energyBar.color = Color.red;
        }
        else
        {
            energyBar.color = Color.black;
        }

        if (chobuStatManager.playerHunger < 3)
        {
            hungryBar.color = Color.red;
        }
        else
        {
            hungryBar.color = Color.black;
        }

        hungryBar.fillAmount = Mathf.Clamp01(chobuStatManager.playerHunger / 10f);
        energyBar.fillAmount = Mathf.Clamp01(chobuStatManager.playerEnergy / 10f);
    }
}
