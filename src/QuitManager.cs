using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Quit confirmation for the game scene: opened by the Menu button, picks Yes with Left and No with
/// Right, and confirms with Z.
/// </summary>
public class QuitManager : MonoBehaviour
{

    public Transform yesOption; // Reference to the Quit option
    public Transform noOption; // Reference to the cancel option
    public float selectedAlpha = 1.0f; // Alpha value for selected option
    public float unselectedAlpha = 0.25f; // Alpha value for unselected options
    private bool isObjectActive;
    private Transform activeOption;
    public GameObject quitMenu;
    public IconRowController iconRowController;[Header("Sound Options")]
    public AudioSource bgmSource;
    public Image fadeOutImage;
    public AudioSource audioSource;
    public float fadeDuration = 1.5f; // Duration of the fade-out effect
    public float fadeDelay = 1.0f; // Delay before transitioning to the next scene
    public AudioClip moveSound;
    public AudioClip selectSound;
    public AudioClip cancelSound;

    void Start()
    {
        // Set initial alpha values for options
        SetAlpha(yesOption, unselectedAlpha);
        SetAlpha(noOption, unselectedAlpha);
    }

    void Update()
    {

        // Runs every frame even while the menu is open, so pressing Menu again only re-activates
        // it and disables the icon row again.
        HandleMenuToggle();

        // Handle input
        if (quitMenu.activeSelf) // Check if QuitMenu is active
        {
            // isObjectActive is never set in this class, so these arrow checks always pass while
            // the menu is active.
            if (Input.GetKeyDown(KeyCode.LeftArrow) && isObjectActive == false)
            {
                DeselectOption();
                audioSource.PlayOneShot(moveSound);
                activeOption = yesOption;
                SelectOption(activeOption);
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow) && isObjectActive == false)
            {
                DeselectOption();
                audioSource.PlayOneShot(moveSound);
                activeOption = noOption;
                SelectOption(activeOption);
            }
            else if (Input.GetKeyDown(KeyCode.Z) && activeOption != null)
            {
                if (activeOption == yesOption)
                {
                    // Input stops for the fade, so pressing Z again starts no second fade.
                    enabled = false;
                    StartCoroutine(FadeOutAndLoadScene("TitleScreen"));
                }
                else if (activeOption == noOption)
                {
                    quitMenu.SetActive(false);
                    audioSource.PlayOneShot(cancelSound);
                    // Hands input back to the icon row, which HandleMenuToggle disabled when the
                    // menu opened.
                    iconRowController.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Fades the screen to black and the music to silence together over fadeDuration, waits
    /// fadeDelay, then loads the scene.
    /// </summary>
    private IEnumerator FadeOutAndLoadScene(string sceneName)
    {

        // The starting volume is captured so the lerp scales down from the current level, not from
        // full volume.
        float initialVolume = bgmSource.volume;
        audioSource.PlayOneShot(selectSound);

        // Fade out
        float timer = 0f;
        // The last frame runs with timer just under fadeDuration, so alpha never quite reaches 1
        // inside the loop. With 1.5 s at 60 fps that is about 90 steps.
        while (timer < fadeDuration)
        {
            float alpha = Mathf.Lerp(0f, 1f, timer / fadeDuration);
            fadeOutImage.color = new Color(0f, 0f, 0f, alpha);

            // Reduce volume
            bgmSource.volume = Mathf.Lerp(initialVolume, 0f, timer / fadeDuration);

            timer += Time.deltaTime;
            yield return null;
        }

        // Wait for a moment after the fade
        yield return new WaitForSeconds(fadeDelay);

        // Load scene
        SceneManager.LoadScene(sceneName);
    }

    public void HandleMenuToggle()
    {
        // The menu opens only when the icon row reports nothing toggled on, so it cannot stack
        // over another open panel.
        if (Input.GetButtonDown("Menu") && iconRowController.NoObjectsToggledOn)
        {
            quitMenu.SetActive(true);
            iconRowController.enabled = false;
        }
    }

    private void SelectOption(Transform option)
    {
        SetAlpha(option, selectedAlpha);
    }

    private void DeselectOption()
    {
        if (activeOption != null)
        {
            SetAlpha(activeOption, unselectedAlpha);
            activeOption = null;
        }
    }

    /// <summary>
    /// Requires a TextMeshProUGUI somewhere under the option. Only alpha is changed, so the text
    /// keeps its own colour.
    /// </summary>
    private void SetAlpha(Transform option, float alpha)
    {
        TextMeshProUGUI textMeshPro = option.GetComponentInChildren<TextMeshProUGUI>();
        // Store the current color
        Color color = textMeshPro.color;
        // Set the alpha value
        color.a = alpha;
        // Apply the modified color back to the text component
        textMeshPro.color = color;
    }
}
