/*
 * Runs a food shop where the left and right arrow keys move a highlight across this object's child
 * sprites, and Z buys the food item at the same index. Buying spends money from the shared
 * ChobuStatManager and raises its hunger value. The highlighted child at currentIndex also selects
 * the entry in foodItems, so foodItems needs at least as many entries as there are children. Each
 * frame, Update handles input first, then rewrites the item, price and money text and the hunger
 * bar from the stat manager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class FoodItem
{
    public string itemName;
    public float itemPrice;
    public int itemHP; // HP increase for the food item
}

public class FoodShopController : MonoBehaviour
{
    private HorizontalLayoutGroup layoutGroup;

    public ChobuStatManager chobuStatManager;
    private SpriteRenderer[] childRenderers;
    /// <summary>
    /// Shared by the highlight and the UI text. It starts at 0 and stays within 0 to child count
    /// minus one.
    /// </summary>
    private int currentIndex;

    [Header("Highlight Settings")]
    public float highlightBrightness = 1.0f;
    public float defaultBrightness = 0.25f;

    [Header("Sound Settings")]
    public AudioSource sfxSource; // Audio source for playing sound effects
    public AudioClip toggleClip;
    public AudioClip buyClip;
    public AudioClip errorClip;

    [Header("Food Items")]
    public FoodItem[] foodItems;

    [Header("UI Components")]
    public TextMeshProUGUI itemNameText;
    public TextMeshProUGUI itemPriceText;
    public TextMeshProUGUI itemHPText;
    public TextMeshProUGUI playerMoney;
    public Image hungryBar;

    void Start()
    {
        layoutGroup = GetComponent<HorizontalLayoutGroup>();
        GetChildRenderers();
        // Dims and then relights child 0, so the first item starts highlighted without the toggle
        // sound.
        ToggleObjectSilent(0);
        UpdateUIText();
    }

    void GetChildRenderers()
    {
        int childCount = transform.childCount;
        childRenderers = new SpriteRenderer[childCount];

        for (int i = 0; i < childCount; i++)
        {
            childRenderers[i] = transform.GetChild(i).GetComponent<SpriteRenderer>();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            ToggleObject(-1);
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            ToggleObject(1);
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            PurchaseCurrentItem();
        }

        UpdateUIText();
        UpdateBars();
    }

    void ToggleObject(int direction)
    {
        SetBrightness(childRenderers[currentIndex], defaultBrightness);

        sfxSource.PlayOneShot(toggleClip); // Play the toggle clip

        currentIndex += direction;
        // Adding the length before the modulo keeps the index non-negative when stepping left.
        // With 3 children, stepping left from 0 gives (-1 + 3) % 3 = 2, the last item.
        currentIndex = (currentIndex + childRenderers.Length) % childRenderers.Length;

        SetBrightness(childRenderers[currentIndex], highlightBrightness);
    }

    void ToggleObjectSilent(int direction)
    {
        SetBrightness(childRenderers[currentIndex], defaultBrightness);

        currentIndex += direction;
        currentIndex = (currentIndex + childRenderers.Length) % childRenderers.Length;

        SetBrightness(childRenderers[currentIndex], highlightBrightness);
    }

    void SetBrightness(SpriteRenderer renderer, float brightness)
    {
        if (renderer != null)
        {
            // Only the HSV value channel is replaced, so hue and saturation are kept. Children
            // without a SpriteRenderer are skipped.
            Color.RGBToHSV(renderer.color, out float h, out float s, out float v);
            v = brightness;
            renderer.color = Color.HSVToRGB(h, s, v);
        }
    }

    void UpdateUIText()
    {
        FoodItem currentItem = foodItems[currentIndex];

        itemNameText.text = currentItem.itemName;
        playerMoney.text = chobuStatManager.playerMoney.ToString();
        itemPriceText.text = "Price " + currentItem.itemPrice.ToString("F2");
        itemHPText.text = $"HP+{currentItem.itemHP}";
    }
    void UpdateBars()
    {
            if (chobuStatManager.playerHunger < 3)
            {
                hungryBar.color = Color.red;
            }
            else
            {
                hungryBar.color = Color.black;
            }
        

        // Hunger is shown on a fixed 0 to 10 scale, so a hunger of 5 fills half the bar and any
        // value above 10 stays full.
        hungryBar.fillAmount = Mathf.Clamp01(chobuStatManager.playerHunger / 10f);
    }

    void PurchaseCurrentItem()
    {
        FoodItem currentItem = foodItems[currentIndex];

        // Check if you have enough money and hunger is not at max
        if (chobuStatManager.playerMoney >= currentItem.itemPrice && chobuStatManager.playerHunger < chobuStatManager.maxHunger)
        {
            // Money is taken only after both checks pass. The hunger gain equals the item's
            // itemHP, and each purchase adds 2 XP.
            chobuStatManager.ChangePlayerMoney(-currentItem.itemPrice);
            sfxSource.PlayOneShot(buyClip); // Play sfx
            chobuStatManager.ChangePlayerHunger(currentItem.itemHP);
            chobuStatManager.ChangePlayerXP(2f);
            UpdateBars();
            UpdateUIText();
        }
        else
        {
            sfxSource.PlayOneShot(errorClip);
            Debug.Log("Unable to purchase this item.");
        }
    }
}
