/*
 * Paces an object left and right on a platform. It turns and flips its sprite when it passes
 * bounds computed once in Start from the platform's centre and x scale, each inset by
 * platformOffset.
 */
using UnityEngine;

public class EnemyControllerSCC : MonoBehaviour
{
    public float moveSpeed = 3f;
    public Transform platform;
    public float platformOffset = 1f;

    private bool movingRight = true;
    private float leftBound;
    private float rightBound;

    public SpriteRenderer spriteRenderer;

    private Vector3 originalPosition;

    void Start()
    {
        // For example, a platform at x 0 with x scale 10 and offset 1 gives bounds of -4 and 4.
        leftBound = platform.position.x - platform.localScale.x / 2 + platformOffset;
        rightBound = platform.position.x + platform.localScale.x / 2 - platformOffset;

        spriteRenderer.flipX = false; // Set initial sprite direction to right
        originalPosition = transform.position;
    }

    void Update()
    {
        Move();
        CheckBounds();
    }

    void Move()
    {
        float direction = movingRight ? 1f : -1f;
        transform.Translate(Vector2.right * moveSpeed * direction * Time.deltaTime);
    }

    public void ResetPosition()
    {
        transform.position = originalPosition;
    }

    void CheckBounds()
    {
        // Checked after moving, so the object can pass a bound by one frame's step before it
        // turns. ResetPosition does not change direction.
        float currentX = transform.position.x;

        if (currentX < leftBound)
        {
            movingRight = true;
            spriteRenderer.flipX = false; // Face right
        }
        else if (currentX > rightBound)
        {
            movingRight = false;
            spriteRenderer.flipX = true; // Face left
        }
    }
}
