using UnityEngine;
using UnityEngine.SceneManagement;

public class ChobuSideController : MonoBehaviour
{
    [Header("Control Settings")]
    public float moveSpeed = 5f;
    public float jumpForce = 10f;
    private bool isGrounded;
    private int groundContacts; // Ground colliders touched right now

    [Header("Sound Settings")]
    public AudioSource sfxSource;        //Audio source for the effects
    public AudioClip jumpClip;           //Audioclip for jumping
    public AudioClip damageClip;         //Audioclip for taking damage
    public AudioClip heartClip;          //Audioclip for heart pickup
    public AudioClip coinClip;           //Audioclip for coin pickup

    [Header("References")]
    public Animator animator; // Referenz auf den Animator
    private Rigidbody2D rb;
    public SpriteRenderer spriteRenderer;  // Referenz zum SpriteRenderer

    public CoinSpawnerSCC coinSpawnerSCC;
    public HeartSpawnerSCC heartSpawnerSCC;

    public SuperChobuChanManager superChobuChanManager; 

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        MovePlayer();
        FlipSprite();
        Jump();
    }

    void MovePlayer()
    {
        // Raw input is -1, 0 or 1 with no smoothing, so the player stops as soon as the key is
        // released.
        float moveInput = Input.GetAxisRaw("Horizontal");

        // Only horizontal velocity is overwritten each frame; the current vertical velocity is
        // kept so gravity and jumps carry on.
        rb.velocity = new Vector2(moveInput * moveSpeed, rb.velocity.y);

        bool isMoving = Mathf.Abs(moveInput) > 0.1f;
        animator.SetBool("IsMoving", isMoving);
    }

    void Jump()
    {
        // Grounding only changes when a collider tagged "Ground" is entered or left.
        if (Input.GetButtonDown("Jump") && isGrounded)
        {
            // This replaces the vertical velocity rather than adding to it, so the jump height is
            // the same whether falling or rising.
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            sfxSource.PlayOneShot(jumpClip); // Play it with correct vol in audiosource
        }
    }

    void FlipSprite()
    {
        // The smoothed axis is used here; at zero input neither branch runs, so the sprite keeps
        // its last facing.
        float moveInput = Input.GetAxis("Horizontal");

        if (moveInput < 0)
        {
            spriteRenderer.flipX = true;  //If to the left, flip sprite
        }
        else if (moveInput > 0)
        {
            spriteRenderer.flipX = false; //If to the right, revert flip
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Check if the player collided with any spawned coin prefab
        if (other.CompareTag("CoinSCC"))
        {
            CollectCoin(other.gameObject, other.transform.parent);
        }
        // Check if the player collided with any spawned heart prefab
        if (other.CompareTag("HeartSCC"))
        {
            CollectHeart(other.gameObject, other.transform.parent);
        }
        if (other.CompareTag("EnemySCC"))
        {
            EnemyHit();
        }
    }

    void CollectCoin(GameObject coin, Transform platform)
    {
        Destroy(coin);  // Destroy the coin when the player collects it
        sfxSource.PlayOneShot(coinClip);
        // Destroy takes effect at the end of the frame, so the reference can still be removed from
        // the spawner's list here.
        coinSpawnerSCC.spawnedCoins.Remove(coin);
        superChobuChanManager.ChangeScore(1); //Add 1 to score
    }

    void CollectHeart(GameObject heart, Transform platform)
    {
        Destroy(heart);  // Destroy the heart when the player collects it
        heartSpawnerSCC.spawnedHearts.Remove(heart);
        superChobuChanManager.ChangeLife(1); //Add 1 to lifecycounter
        sfxSource.PlayOneShot(heartClip);
        superChobuChanManager.AddHeart();
    }

    public void EnemyHit()
    {
        // Handle life loss and other logic when the player collides with an enemy
        superChobuChanManager.ChangeLife(-1); //Remove 1 from lifecounter
        superChobuChanManager.LoseHeart(); //Remove 1 heart
        sfxSource.PlayOneShot(damageClip); //trigger damage sound
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            groundContacts++;
            isGrounded = true;  // Player is grounded if they are on the ground
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            groundContacts--;
            isGrounded = groundContacts > 0;  // Player is no longer grounded once they leave the last ground
        }
    }
}
