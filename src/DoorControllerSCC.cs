/*
 * Moves the player between doors. Each door tracks whether the Player-tagged object stands in its
 * trigger. An up-arrow press then searches every door in the scene for the one whose DoorNumber
 * equals this door's DoorDestination. The move runs as a coroutine that plays a sound, fades the
 * player's sprite alpha to zero over fadeDuration, then sets the position and restores the colour
 * in the same frame. isTeleporting is kept per door and blocks a second move while a fade runs.
 * TeleportToStartDoor jumps straight to door 1 with no fade or sound.
 */
using System.Collections;
using UnityEngine;

public class DoorControllerSCC : MonoBehaviour
{
    [Header("Door Information")]
    public int DoorNumber;
    public int DoorDestination;
    [Header("Teleport Settings")]
    public bool isTeleporting = false;
    public float fadeDuration = 0.5f;
    private bool playerInRange;
    [Header("Sound Settings")]
    public AudioSource sfxSource;
    public AudioClip doorClip;

    void Start()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        SpriteRenderer playerSpriteRenderer = player.GetComponent<SpriteRenderer>();
        Color originalColor = playerSpriteRenderer.color;
        playerSpriteRenderer.color = originalColor;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Debug.Log("Player in range of door.");
        }

    }

    public void TeleportToStartDoor()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            // Get all doors
            DoorControllerSCC[] doors = FindObjectsOfType<DoorControllerSCC>();

            // Find the door with a "DoorNumber" of 1
            foreach (var door in doors)
            {
                // The first door found with number 1 is used, and FindObjectsOfType gives no
                // order, so if several doors share number 1 the choice among them is not fixed.
                if (door.DoorNumber == 1)
                {
                    player.transform.position = door.transform.position;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The key is read here, every frame, as GetKeyDown in a physics callback can miss a press.
    /// </summary>
    void Update()
    {
        if (playerInRange && Input.GetKeyDown(KeyCode.UpArrow))
        {
            UseDoor();
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Set on every physics step while the player overlaps and cleared on exit, so Update
            // only acts on a press made inside the trigger.
            playerInRange = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = false;
        }
    }

    void UseDoor()
    {
        // Returns early so a press during a fade starts no second coroutine; FadePlayer checks the
        // flag again as well.
        if (isTeleporting) return;

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            // Get all doors
            DoorControllerSCC[] doors = FindObjectsOfType<DoorControllerSCC>();

            // Teleport player to the door with a "DoorNumber" equal to "DoorDestination"
            foreach (var door in doors)
            {
                // If no door matches DoorDestination, nothing happens. A door whose
                // DoorDestination equals its own DoorNumber can match itself.
                if (door.DoorNumber == DoorDestination)
                {
                    // Store the player's original color
                    SpriteRenderer playerSpriteRenderer = player.GetComponent<SpriteRenderer>();
                    // The colour is captured before any fading so the coroutine can restore
                    // exactly this value afterwards.
                    Color originalColor = playerSpriteRenderer.color;

                    // Fade player out
                    StartCoroutine(FadePlayer(player.transform, door.transform.position, originalColor));
                    return;
                }
            }
        }
    }


    IEnumerator FadePlayer(Transform playerTransform, Vector3 targetPosition, Color originalColor)
    {
        if (isTeleporting) yield break;
        isTeleporting = true;
        sfxSource.PlayOneShot(doorClip);

        SpriteRenderer playerSpriteRenderer = playerTransform.GetComponent<SpriteRenderer>();
        playerSpriteRenderer.color = originalColor; // Set color to the player's original color before fading

        // Fade out
        float elapsedTime = 0f;
        while (elapsedTime < fadeDuration)
        {
            playerSpriteRenderer.color = Color.Lerp(originalColor, new Color(originalColor.r, originalColor.g, originalColor.b, 0f), (elapsedTime / fadeDuration));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        playerSpriteRenderer.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0f);

        // Teleport player
        playerTransform.position = targetPosition;

        elapsedTime = 0f;
        // The full colour returns right after the move, so there is no fade-in.
        playerSpriteRenderer.color = originalColor; // Set color back to the player's original color after teleporting

        isTeleporting = false;
    }
}
