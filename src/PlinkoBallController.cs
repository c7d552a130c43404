/*
 * Runs a plinko round. While held, the ball slides along the horizontal axis, up and down arrows
 * cycle boards that set the bet and the payout multiplier, and Space drops it if the player can
 * pay and the stat manager is not sad. Dropping makes the rigidbody dynamic, charges the bet,
 * grants 5 XP and disables the activity bar. A PlinkoWin trigger pays bet times odds plus 10 XP;
 * hitting resetObject is a miss. Either outcome schedules ResetBall after resetDelay, which
 * returns the ball to its start, makes it kinematic again and restores input and the activity bar.
 */
using UnityEngine;
using TMPro;

[System.Serializable]
public class Board
{
    public int betAmount;
    public int oddsAmount;
    public GameObject boardObject;
}

public class PlinkoBallController : MonoBehaviour
{
    [Header("Lucky Hit")]
    [Header("References")]
    public ChobuStatManager chobuStatManager;
    public TextMeshProUGUI moneyText;
    public GameObject resetObject;
    public IconRowController activityBar;
    [Header("Bet Settings")]
    public int betAmount = 0;
    public int oddsAmount = 0;
    [Header("Speed Settings")]
    public float moveSpeed = 10f;
    public float resetDelay = 5f;
    Vector2 startPosition;
    private bool isHeld = true;
    [Header("Board Settings")]
    public Board[] boards;
    private int currentBoardIndex = 0;
    public TextMeshProUGUI betText;
    public TextMeshProUGUI oddsText;
    [Header("Sound Settings")]
    public AudioSource sfxSource;
    public AudioClip winClip;
    public AudioClip loseClip;
    public AudioClip resetClip;
    public AudioClip toggleClip;

    Rigidbody2D rb;
    bool hasReset = false;
    bool hasWon = false;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Kinematic so the ball stays in place while the player positions it.
        rb.isKinematic = true;
        // Store the initial position of the ball
        startPosition = transform.position;
        UpdateUIText();
        // Board 0's bet and odds replace any values set on the component, and the toggle clip
        // plays once at start. boards needs at least one element.
        UpdateBoardSettings();
    }

    void Update()
    {
        if (isHeld)
        {
            HandleInput();
        }


    }

    void HandleInput()
    {
        // Handle ball movement only if not dropped yet
        float moveHorizontal = Input.GetAxis("Horizontal");
        transform.position += new Vector3(moveHorizontal, 0, 0) * Time.deltaTime * moveSpeed;

        UpdateUIText();

        // While sad, Space plays the lose clip and the ball stays held.
        if (Input.GetKeyDown(KeyCode.Space) && !chobuStatManager.isSad)
        {
            DropBall();
        }
        if (Input.GetKeyDown(KeyCode.Space) && chobuStatManager.isSad)
        {
            sfxSource.PlayOneShot(loseClip);
        }

        // Board switching only if not dropped
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            PreviousBoard();
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            NextBoard();
        }
    }

    void PreviousBoard()
    {
        // Disable current board
        boards[currentBoardIndex].boardObject.SetActive(false);

        // Change board index
        currentBoardIndex = (currentBoardIndex - 1 + boards.Length) % boards.Length;
        boards[currentBoardIndex].boardObject.SetActive(true);

        // Update bet and odds based on current board
        UpdateBoardSettings();

    }

    void NextBoard()
    {
        // Disable current board
        boards[currentBoardIndex].boardObject.SetActive(false);

        // Change board index
        currentBoardIndex = (currentBoardIndex + 1) % boards.Length;
        boards[currentBoardIndex].boardObject.SetActive(true);

        // Update bet and odds based on current board
        UpdateBoardSettings();

    }

    void UpdateBoardSettings()
    {
        betAmount = boards[currentBoardIndex].betAmount;
        oddsAmount = boards[currentBoardIndex].oddsAmount;
        betText.text = "x" + betAmount.ToString();
        oddsText.text = "x" + oddsAmount.ToString();
        sfxSource.PlayOneShot(toggleClip);
        Debug.Log("Switched to Board " + currentBoardIndex + ". Bet: " + betAmount + ", Odds: " + oddsAmount);
        UpdateUIText();
    }


    void DropBall()
    {
        // Logic for dropping the ball
        if (chobuStatManager.playerMoney >= betAmount)
        {
            rb.isKinematic = false;
            isHeld = false;
            chobuStatManager.ChangePlayerMoney(-betAmount);
            chobuStatManager.ChangePlayerXP(5);
            activityBar.enabled = false;
            UpdateUIText();
            Debug.Log("Player dropped the ball. XP: " + chobuStatManager.playerXP + ", Money: " + chobuStatManager.playerMoney);
        }
        else
        {
            Debug.Log("Insufficient funds.");
            sfxSource.PlayOneShot(loseClip);
        }

    }

    void UpdateUIText()
    {
        // Update money text
        moneyText.text = chobuStatManager.playerMoney.ToString();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Win Condition
        if (collision.CompareTag("PlinkoWin") && !hasWon)
        {
            // With a bet of 20 and odds of 3, this pays 60, a net gain of 40 after the charge
            // taken at drop.
            chobuStatManager.ChangePlayerMoney(betAmount * oddsAmount);
            chobuStatManager.ChangePlayerXP(10);
            sfxSource.PlayOneShot(winClip);
            UpdateUIText();
            // Blocks repeat payouts from further trigger contacts and also stops the miss branch
            // if the ball then hits resetObject.
            hasWon = true;
            Debug.Log("Hit the target! XP: " + chobuStatManager.playerXP + ", Money: " + chobuStatManager.playerMoney);
            Invoke("ResetBall", resetDelay);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Lose Condition
        if (collision.gameObject == resetObject && !hasReset && !hasWon)
        {
            // Stops repeated contacts with resetObject from scheduling more resets.
            hasReset = true;
            Invoke("ResetBall", resetDelay);
            // The bet was already charged in DropBall, so a miss takes nothing more.
            sfxSource.PlayOneShot(loseClip);
            UpdateUIText();
            Debug.Log("Missed the target. XP: " + chobuStatManager.playerXP + ", Money: " + chobuStatManager.playerMoney);
        }
    }

    void ResetBall()
    {
        // Velocity is cleared so the ball carries no momentum into the next drop, and both flags
        // are cleared so that drop can win or miss again.
        rb.velocity = Vector2.zero;
        rb.isKinematic = true;
        hasReset = false;
        hasWon = false;
        // Reset the ball to its initial position
        transform.position = startPosition;
        sfxSource.PlayOneShot(resetClip);
        UpdateUIText();
        isHeld = true;
        Debug.Log("Ball has been reset.");
        activityBar.enabled = true;
    }
}
