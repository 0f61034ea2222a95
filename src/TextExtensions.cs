/*
 * SetAlpha replaces a UI Text's alpha and keeps its RGB.
 */
using UnityEngine;
using UnityEngine.UI;

public static class TextExtensions
{
    public static void SetAlpha(this Text text, float a)
    {
        text.color = new Color(text.color.r, text.color.g, text.color.b, a);
    }
}
