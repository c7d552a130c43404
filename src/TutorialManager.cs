using UnityEngine;

/// <summary>
/// Shows the tutorial on scene start and blocks the icon row until X is pressed.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public GameObject tutorialWindow; // Reference to the tutorial window UI element
    public IconRowController iconRowController;
    public AudioSource tutorialSounds;
    public AudioClip confirmSFX;
    public GameObject tutorialParent;

    void Start()
    {
        // Show the tutorial window at the start of the game
        tutorialWindow.SetActive(true);
        // The icon row is disabled so its input does not act behind the tutorial window.
        iconRowController.enabled = false;
    }

    void Update()
    {
        HandleInput();
    }

    void HandleInput()
    {
        // X closes the window whether or not the text has finished typing.
        if (Input.GetKeyDown(KeyCode.X))
        {
            CloseWindow();
        }
    }

    /// <summary>
    /// Deactivating tutorialParent also stops this Update if this script sits under it. The confirm
    /// sound must come from a source outside it to keep playing.
    /// </summary>
    void CloseWindow()
    {
        tutorialWindow.SetActive(false);
        iconRowController.enabled = true;
        tutorialSounds.PlayOneShot(confirmSFX);
        tutorialParent.SetActive(false);
    }
}
