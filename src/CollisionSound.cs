/*
 * Plays one clip from 0.1 seconds in each time this object's 2D collider starts touching another,
 * and adds an AudioSource in Start if the object has none.
 */
using UnityEngine;

public class CollisionSound : MonoBehaviour
{
    public AudioClip collisionSound;
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        audioSource.clip = collisionSound;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        audioSource.time = 0.1f;
        audioSource.Play();
    }
}
