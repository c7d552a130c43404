using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HerbData
{
    public string herbName;
    public int herbValue;
    public Sprite herbSprite;
    public Sprite outlineSprite; // Sprite for the herb outline
}

/// <summary>
/// Picks one random entry from herbDataList on Start, so each spawned herb can carry a different
/// name, value and sprites.
/// </summary>
public class HerbInfo : MonoBehaviour
{
    // Public variables to store the herb's attributes
    public string herbName;
    public int herbValue;
    public GameObject herbOutline;
    public SpriteRenderer herbSpriteRenderer; // Reference to the herb's SpriteRenderer component
    public List<HerbData> herbDataList = new List<HerbData>();

    void Start()
    {
        // Deactivate the herb outline at the start
        herbOutline.SetActive(false);

        // herbDataList must not be empty: Random.Range with integers excludes the upper bound, so
        // with 3 entries this picks index 0, 1 or 2.
        HerbData randomHerb = herbDataList[Random.Range(0, herbDataList.Count)];

        herbName = randomHerb.herbName;
        herbValue = randomHerb.herbValue;

        herbSpriteRenderer.sprite = randomHerb.herbSprite;

        // herbOutline must have a SpriteRenderer, or this line throws.
        herbOutline.GetComponent<SpriteRenderer>().sprite = randomHerb.outlineSprite;
    }

    void Update()
    {

    }

    // Method to highlight the herb by activating its outline
    public void HighlightHerb()
    {
        herbOutline.SetActive(true);
    }

    // Method to unhighlight the herb by deactivating its outline
    public void UnhighlightHerb()
    {
        herbOutline.SetActive(false);
    }
}
