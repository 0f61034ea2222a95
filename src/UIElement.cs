/*
 * Hides the object's sprite renderer on start, so the sprite shows only while not playing.
 */
using UnityEngine;

public class UIElement : MonoBehaviour
{
    void Start()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
