using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The row of activity icons. While no panel is on, Left and Right move the selection and Z
/// switches the selected icon's panel on; while one is on, X switches it off. Input is read only
/// while this component is enabled and canNavigate is true.
/// </summary>
public class IconRowController : MonoBehaviour
{
    public Image[] icons;
    public GameObject[] objectsToToggle; // The panel of each icon, in the same order
    public float selectedAlpha = 1f;
    public float unselectedAlpha = 0.25f;
    public bool canNavigate = true;

    private int selectedIndex;

    public bool NoObjectsToggledOn
    {
        get
        {
            foreach (GameObject panel in objectsToToggle)
            {
                if (panel.activeSelf)
                {
                    return false;
                }
            }
            return true;
        }
    }

    void Start()
    {
        UpdateSelection();
    }

    void Update()
    {
        if (!canNavigate)
        {
            return;
        }

        if (NoObjectsToggledOn)
        {
            // Selection is clamped at both ends rather than wrapping around.
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                selectedIndex = Mathf.Max(0, selectedIndex - 1);
                UpdateSelection();
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                selectedIndex = Mathf.Min(icons.Length - 1, selectedIndex + 1);
                UpdateSelection();
            }
            else if (Input.GetKeyDown(KeyCode.Z))
            {
                objectsToToggle[selectedIndex].SetActive(true);
            }
        }
        else if (Input.GetKeyDown(KeyCode.X))
        {
            objectsToToggle[selectedIndex].SetActive(false);
        }
    }

    void UpdateSelection()
    {
        for (int i = 0; i < icons.Length; i++)
        {
            Color iconColor = icons[i].color;
            iconColor.a = (i == selectedIndex) ? selectedAlpha : unselectedAlpha;
            icons[i].color = iconColor;
        }
    }
}
