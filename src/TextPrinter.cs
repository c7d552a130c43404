// TextPrinter.cs

using System.Collections;
using UnityEngine;
using TMPro;

/// <summary>
/// Types fullTextWithFormatting into textMeshPro one character or one space-separated word per
/// step, waiting typingSpeed between steps; Space jumps to the whole text.
/// </summary>
public class TextPrinter : MonoBehaviour
{
    public TMP_Text textMeshPro;
    public float typingSpeed = 0.1f;
    public bool printCharacterByCharacter = true;

    [TextArea(3, 10)]
    public string fullTextWithFormatting;

    /// <summary>
    /// Cleared once printing ends or is skipped; each loop step checks it first.
    /// </summary>
    private bool isPrinting = true;
    private bool skipToEnd;

    public GameObject continuePrompt;
    public GameObject skipPrompt;
    public AudioSource tutorialSounds;
    public AudioClip skipSFX;
    public AudioClip typingSFX;

    void Start()
    {
       // The coroutine runs up to its first wait before the prompts are set, so the first
       // character or word is already shown here.
       StartCoroutine(TypeText());
       continuePrompt.SetActive(false);
        skipPrompt.SetActive(true); 
    }

    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // The loop reads this only after its current wait, so the full text appears up to one
            // delay later.
            skipToEnd = true;
            tutorialSounds.PlayOneShot(skipSFX);
            skipPrompt.SetActive(false);
        }
    }
    private IEnumerator TypeText()
    {
        char[] punctuationMarks = new char[] { '.', ',', '!' };

        if (printCharacterByCharacter)
        {
            string fullText = fullTextWithFormatting;
            for (int i = 0; i < fullText.Length; i++)
            {
                if (!isPrinting) break;

                char currentChar = fullText[i];
                textMeshPro.text += currentChar;

                // Check if the current character is a punctuation mark
                if (System.Array.IndexOf(punctuationMarks, currentChar) != -1)
                {
                    // Punctuation doubles the pause: with typingSpeed 0.1, a '.', ',' or '!' waits
                    // 0.2 seconds.
                    yield return new WaitForSeconds(typingSpeed * 2.0f);
                }
                else
                {
                    yield return new WaitForSeconds(typingSpeed);
                }

                if (typingSFX != null)
                {
                    tutorialSounds.PlayOneShot(typingSFX);
                    
                }

                if (skipToEnd)
                {
                    // Replaces the partial text with the whole string instead of appending the
                    // rest.
                    textMeshPro.text = fullTextWithFormatting;
                    isPrinting = false;
                    break;
                }
            }
        }
        else
        {
            // Double spaces yield empty words; each still adds a space and gets the normal delay
            // because its last character counts as ' '.
            string[] words = fullTextWithFormatting.Split(' ');

            foreach (string word in words)
            {
                if (!isPrinting) break;

                // Each word gets a trailing space, so fully typed text ends with one more space
                // than the source.
                textMeshPro.text += word + " ";

                char lastChar = word.Length > 0 ? word[word.Length - 1] : ' ';
                // Check if the last character of the word is a punctuation mark
                if (System.Array.IndexOf(punctuationMarks, lastChar) != -1)
                {
                    yield return new WaitForSeconds(typingSpeed * 2.0f);
                }
                else
                {
                    yield return new WaitForSeconds(typingSpeed);
                }

                if (typingSFX != null)
                {
                    tutorialSounds.PlayOneShot(typingSFX);

                }

                if (skipToEnd)
                {
                    textMeshPro.text = fullTextWithFormatting;
                    isPrinting = false;
                    break;
                }
            }
        }

        // Reached after a full run or a skip, so the continue prompt shows in both cases.
        isPrinting = false;
        continuePrompt.SetActive(true); // Display the next scene prompt
    }

}
