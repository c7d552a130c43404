using UnityEngine;

public class ScrollBackground : MonoBehaviour
{
    public float scrollSpeed = 5f; // Speed of scrolling
    public float tileSizeX = 10f;  // Width of the background tile
    private Vector3 startPosition;

    void Start()
    {
        startPosition = transform.position; // Initial position of the background
    }

    /// <summary>
    /// Mathf.Repeat wraps the offset into 0 to tileSizeX; at speed 5 and width 10 it snaps back
    /// every 2 seconds, so the art must tile seamlessly at that width.
    /// </summary>
    void Update()
    {
        // Calculate the scroll offset
        float offset = Mathf.Repeat(Time.time * scrollSpeed, tileSizeX);

        // Update background position
        transform.position = startPosition + Vector3.left * offset;
    }
}
