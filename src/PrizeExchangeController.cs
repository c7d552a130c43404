using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class PrizeItem
{
    public string itemName;
    public float itemPrice;
    public GameObject itemObject;
    public GameObject itemObjectToEnable; // GameObject to enable when the item is purchased
}

/// <summary>
/// Each prize can be bought once. Bought indices are skipped when browsing, and the sold-out marker
/// appears once every child is bought.
/// </summary>
public class PrizeExchangeController : MonoBehaviour
{
    private HorizontalLayoutGroup layoutGroup;

    public ChobuStatManager chobuStatManager;

    private SpriteRenderer[] childRenderers;
    private int currentIndex;
    /// <summary>
    /// Each index is added only once, because PurchaseCurrentItem checks Contains before adding.
    /// </summary>
    private List<int> purchasedIndices = new List<int>();

    [Header("Highlight Settings")]
    public float highlightBrightness = 1.0f;
    public float defaultBrightness = 0.25f;

    [Header("Sound Settings")]
    public AudioSource sfxSource; // Audio source for playing sound effects
    public AudioClip toggleClip;
    public AudioClip buyClip;
    public AudioClip errorClip;

    [Header("Prize Items")]
    public PrizeItem[] prizeItems;

    [Header("UI Components")]
    public TextMeshProUGUI itemNameText;
    public TextMeshProUGUI itemPriceText;
    public TextMeshProUGUI playerMoney;
    public GameObject soldOut;

    void Start()
    {
        layoutGroup = GetComponent<HorizontalLayoutGroup>();
        GetChildRenderers();
        // Nothing is bought at start, so this highlights child 0 silently.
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

        // If all items are purchased, don't toggle or purchase items
        if (purchasedIndices.Count == childRenderers.Length)
        {
            // Show the "Sold Out" indicator
            soldOut.SetActive(true);
            return;
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            PurchaseCurrentItem();
        }

        UpdateUIText();
    }

    void ToggleObject(int direction)
    {
        // If all items are purchased, don't toggle to a new item
        if (purchasedIndices.Count == childRenderers.Length)
        {
            return;
        }

        // Find the next index to toggle to skipping the purchased ones
        int nextIndex = (currentIndex + direction + childRenderers.Length) % childRenderers.Length;
        // The loop always ends. The check above means at least one index is unbought, and single
        // steps in one direction reach every index.
        while (purchasedIndices.Contains(nextIndex))
        {
            // If all items are purchased in this direction, don't toggle
            if (purchasedIndices.Count == childRenderers.Length)
            {
                return;
            }
            nextIndex = (nextIndex + direction + childRenderers.Length) % childRenderers.Length;
        }

        SetBrightness(childRenderers[currentIndex], defaultBrightness);

        sfxSource.PlayOneShot(toggleClip); // Play the toggle clip

        // Toggle to the next available index
        currentIndex = nextIndex;

        SetBrightness(childRenderers[currentIndex], highlightBrightness);
    }

    void ToggleObjectSilent(int direction)
    {
        // If all items are purchased, don't toggle to a new item
        if (purchasedIndices.Count == childRenderers.Length)
        {
            return;
        }

        // Find the next index to toggle to skipping the purchased ones
        int nextIndex = (currentIndex + direction + childRenderers.Length) % childRenderers.Length;
        while (purchasedIndices.Contains(nextIndex))
        {
            // If all items are purchased in this direction, don't toggle
            if (purchasedIndices.Count == childRenderers.Length)
            {
                return;
            }
            nextIndex = (nextIndex + direction + childRenderers.Length) % childRenderers.Length;
        }

        SetBrightness(childRenderers[currentIndex], defaultBrightness);

        // Toggle to the next available index
        currentIndex = nextIndex;

        SetBrightness(childRenderers[currentIndex], highlightBrightness);
    }

    void SetBrightness(SpriteRenderer renderer, float brightness)
    {
        if (renderer != null)
        {
            Color.RGBToHSV(renderer.color, out float h, out float s, out float v);
            v = brightness;
            renderer.color = Color.HSVToRGB(h, s, v);
        }
    }

    void UpdateUIText()
    {
        // prizeItems must have at least one entry per child, in the same order as the children.
        PrizeItem currentItem = prizeItems[currentIndex];

        itemNameText.text = currentItem.itemName;
        playerMoney.text = chobuStatManager.playerMoney.ToString();
        itemPriceText.text = "Price " + currentItem.itemPrice.ToString("F2");
    }

    void PurchaseCurrentItem()
    {
        PrizeItem currentItem = prizeItems[currentIndex];

        // Check if the item has not been purchased already and you have enough money
        if (!purchasedIndices.Contains(currentIndex) && chobuStatManager.playerMoney >= currentItem.itemPrice)
        {
            chobuStatManager.ChangePlayerMoney(-currentItem.itemPrice);
            // Each prize gives 75 XP.
            chobuStatManager.ChangePlayerXP(75f);
            sfxSource.PlayOneShot(buyClip); // Play sfx
            Debug.Log("XP:" + chobuStatManager.playerXP.ToString() + "Money: " + chobuStatManager.playerMoney.ToString());
            purchasedIndices.Add(currentIndex); // Mark item as purchased
            // itemObject is required, and it is hidden after purchase. itemObjectToEnable is
            // optional.
            currentItem.itemObject.SetActive(false); // Disable the prize item game object

            // Enable the corresponding item in the isomap if one is specified
            if (currentItem.itemObjectToEnable != null)
            {
                currentItem.itemObjectToEnable.SetActive(true);
            }

            UpdateUIText();
        }
        else
        {
            sfxSource.PlayOneShot(errorClip);
            Debug.Log("Unable to purchase this item.");
        }
    }
}
