/*
 * SetAlpha replaces a sprite renderer's alpha and keeps its red, green and blue.
 */
using UnityEngine;

public static class SpriteRendererExtensions
{
    public static void SetAlpha(this SpriteRenderer spriteRenderer, float a)
    {
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, a);
    }

    
}
