using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Settings list: Vertical axis moves the highlight and X closes the menu and re-enables the title
/// screen.
/// </summary>
public class SettingsMenuController : MonoBehaviour
{
    public GameObject settingsMenu;
    private List<TextMeshProUGUI> childTexts = new List<TextMeshProUGUI>();
    public VerticalLayoutGroup windowSizes;

    public TitleScreenController titleScreenController;

    private int currentSelectionIndex;
    private bool canNavigate = true;
    private float navigationCooldown = 0.2f;

    /// <summary>
    /// Only direct children of windowSizes that carry a TextMeshProUGUI become selectable entries,
    /// kept in hierarchy order.
    /// </summary>
    void Start()
    {
        // Populate childTexts list with TextMeshProUGUI components
        foreach (Transform child in windowSizes.transform)
        {
            TextMeshProUGUI textMeshPro = child.GetComponent<TextMeshProUGUI>();
            if (textMeshPro != null)
            {
                childTexts.Add(textMeshPro);
            }
        }
    }

    void Update()
    {
        // Check if the "X" key is pressed to close the settings menu
        HandleMenuState();

        // Check for input to change the selected option
        HandleInput();
    }

    public void DisableTitleScreenInput()
    {
        titleScreenController.enabled = false; // Disable the input controller component
    }

    void HandleMenuState()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            settingsMenu.SetActive(false);
            titleScreenController.enabled = true;
        }
    }

    void HandleInput()
    {
        // canNavigate holds input off for navigationCooldown, so holding the axis steps about 5
        // items per second instead of one per frame.
        if (canNavigate)
        {
            float input = Input.GetAxisRaw("Vertical");

            if (input != 0f)
            {
                StartCoroutine(NavigateMenu(input));
            }
        }
    }

    /// <summary>
    /// Assumes childTexts is not empty. With no entries the first index access throws.
    /// </summary>
    IEnumerator NavigateMenu(float input)
    {
        canNavigate = false;

        // Change alpha of current selection to a lighter color
        childTexts[currentSelectionIndex].color = new Color(0f, 0f, 0f, 0.25f);

        // Invert the input to adjust navigation direction
        input = input * -1f;

        // Increase or decrease the selected index based on input
        currentSelectionIndex += Mathf.RoundToInt(Mathf.Sign(input));

        // Ensure the selected index stays within bounds
        currentSelectionIndex = Mathf.Clamp(currentSelectionIndex, 0, childTexts.Count - 1);

        // Change alpha of selected item back to normal
        childTexts[currentSelectionIndex].color = Color.black;

        yield return new WaitForSeconds(navigationCooldown);

        canNavigate = true;
    }


}
