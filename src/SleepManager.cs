/*
 * Drives a yes/no sleep menu and the sleep state. While the menu object is active, left and right
 * arrows highlight Yes or No through text alpha, and Z on the highlighted option sets isSleep.
 * Every frame HandleSleep applies that state. While asleep, it blocks icon-row navigation and,
 * every sleepInterval seconds, shows the sleep sprite and adds one energy point. LateUpdate ends
 * sleep once energy equals maxEnergy, so the next frame's HandleSleep restores the idle sprite.
 */
using TMPro;
using UnityEngine;

public class SleepManager : MonoBehaviour
{
    [Header("UI References")]
    public Transform yesOption;
    public Transform noOption;
    public float selectedAlpha = 1f;
    public float unselectedAlpha = 0.25f;
    private Transform activeOption;
    [Header("References")]
    public ChobuStatManager chobuStatManager;
    public GameObject sleepMenu;
    public IconRowController iconRowController;
    [Header("Timer")]
    public bool isSleep = false;
    float sleepTimer;
    private bool isObjectActive = false;
    /// <summary>
    /// At 2 seconds, energy rises by 1 every 2 seconds of sleep, so going from 3 to a maximum of 10
    /// takes about 14 seconds.
    /// </summary>
    float sleepInterval = 2f;
    [Header("Sprite Settings")]
    public GameObject sleepZ;
    public SpriteRenderer spriteRenderer;
    public Sprite idleSprite;
    public Sprite sleepSprite;
    public Animator spriteAnimator;
    [Header("Audio Settings")]
    public AudioSource sfxSource;
    public AudioClip confirmClip;
    public AudioClip wakeClip;
    public AudioClip navClip;

    void Start()
    {
        SetAlpha(yesOption, unselectedAlpha);
        SetAlpha(noOption, unselectedAlpha);
        isSleep = false;
        sleepZ.SetActive(false);
    }

    void Update()
    {
        HandleSleep();

        if (sleepMenu.activeSelf == true)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow) && !isObjectActive)
            {
                DeselectOption();
                activeOption = yesOption;
                SelectOption(activeOption);
                sfxSource.PlayOneShot(navClip);
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow) && !isObjectActive)
            {
                DeselectOption();
                activeOption = noOption;
                SelectOption(activeOption);
                sfxSource.PlayOneShot(navClip);
            }

            else if (Input.GetKeyDown(KeyCode.Z) && activeOption != null)
            {
                if (activeOption == yesOption)
                {
                    isSleep = true;
                    sfxSource.PlayOneShot(confirmClip);
                }
                else if (activeOption == noOption)
                {
                    isSleep = false;
                    sfxSource.PlayOneShot(wakeClip);
                }
            }
        }
    }

    public void HandleSleep()
    {
        if (isSleep)
        {
            spriteAnimator.SetBool("IsSleeping", true);
            iconRowController.canNavigate = false;
            // The timer is not reset on waking, so partial time carries into the next sleep. The
            // sleep sprite and Z marker first appear at the first tick.
            sleepTimer += Time.deltaTime;
            if (sleepTimer >= sleepInterval)
            {
                sleepTimer = 0f;
                spriteRenderer.sprite = sleepSprite;
                sleepZ.SetActive(true);
                chobuStatManager.ChangePlayerEnergy(1);
            }
        }
        else
        {
            spriteRenderer.sprite = idleSprite;
            spriteAnimator.SetBool("IsSleeping", false);
            sleepZ.SetActive(false);
            iconRowController.canNavigate = true;
        }
    }

    void LateUpdate()
    {
        if (chobuStatManager.playerEnergy == chobuStatManager.maxEnergy)
        {
            // This is an equality test, so sleep ends only when energy lands exactly on maxEnergy.
            isSleep = false;
        }
    }


    void SelectOption(Transform option)
    {
        SetAlpha(option, selectedAlpha);
    }

    void DeselectOption()
    {
        // On the first arrow press nothing is highlighted yet, so only the new option changes.
        if (activeOption != null)
        {
            SetAlpha(activeOption, unselectedAlpha);
            activeOption = null;
        }
    }

    void SetAlpha(Transform option, float alpha)
    {
        // Alpha goes to the first TextMeshProUGUI under the option, so each option needs one.
        var text = option.GetComponentInChildren<TextMeshProUGUI>();
        Color color = text.color;
        color.a = alpha;
        text.color = color;
    }
}
