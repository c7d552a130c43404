/*
 * Shows targetGameObject only while the watched SpriteRenderer displays targetSprite, and rechecks
 * this every frame.
 */
using UnityEngine;

public class FireflyController : MonoBehaviour
{
    public SpriteRenderer spriteRendererToCheck;
    public Sprite targetSprite;
    public GameObject targetGameObject;

    void Update()
    {
        if (spriteRendererToCheck.sprite == targetSprite)
        {
            targetGameObject.SetActive(true);
        }
        else
        {
            targetGameObject.SetActive(false);
        }
    }
}
