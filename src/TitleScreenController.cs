using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Title menu: Up and Down move, Z picks. Item 0 starts the game, item 1 quits and item 2 opens the
/// settings menu.
/// </summary>
public class TitleScreenController : MonoBehaviour
{
    public TextMeshProUGUI[] menuItems;
    public float selectedAlpha = 1f;
    public float unselectedAlpha = 0.5f;
    public AudioSource bgmSource;
    public Image fadeOutImage;
    public float fadeDuration = 1.5f; // Duration of the fade-out effect
    public float fadeDelay = 1.0f; // Delay before transitioning to the next scene

    private int selectedIndex = 0;
    private AudioSource audioSource;
    public AudioClip moveSound;
    public AudioClip selectSound;
    public GameObject settingsMenu;

    public SettingsMenuController settingsMenuController;
    void Start()
    {
        // Needs an AudioSource on this object. Without one this logs an error, and the PlayOneShot
        // call in UpdateSelection then fails.
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            Debug.LogError("AudioSource component not found on the same GameObject as TitleScreenController.");
        }

        UpdateSelection();
    }
    void Update()
    {
        // Check for input to change the selected item
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Selection is clamped at both ends rather than wrapping around.
            selectedIndex = Mathf.Max(0, selectedIndex - 1);
            UpdateSelection();
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            selectedIndex = Mathf.Min(menuItems.Length - 1, selectedIndex + 1);
            UpdateSelection();
        }

        // Check for input to activate the selected item
        if (Input.GetKeyDown(KeyCode.Z))
        {
            
            audioSource.PlayOneShot(selectSound);
            HandleSelection();
        }
    }

    void UpdateSelection()
    {
        audioSource.PlayOneShot(moveSound);
        for (int i = 0; i < menuItems.Length; i++)
        {
            // Store the current color
            Color textColor = menuItems[i].color;

            // Set the alpha value based on the selected index
            textColor.a = (i == selectedIndex) ? selectedAlpha : unselectedAlpha;

            // Apply the modified color back to the text component
            menuItems[i].color = textColor;
        }
    }

    void HandleSelection()
    {
        switch (selectedIndex)
        {
            case 0:
               
                // Input stops for the fade, so a second Z starts no second fade or scene load.
                enabled = false;
                StartCoroutine(FadeOutAndLoadScene("SampleScene"));
                
                break;
            case 1:
                // Exit Game code here
                Application.Quit();
                Debug.Log("Player ended the game.");
                break;
            case 2:
                settingsMenu.SetActive(true);
                settingsMenuController.DisableTitleScreenInput();
                break;
            default:
                Debug.LogWarning("Unhandled menu item selection");
                break;
        }
    }

    private IEnumerator FadeOutAndLoadScene(string sceneName)
    {
        float initialVolume = bgmSource.volume;

        // Fade out
        float timer = 0f;
        // Same fade as QuitManager: black overlay and music fade together, then a pause before
        // loading.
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
}
