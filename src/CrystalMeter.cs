/*
 * Sizes a UI bar's width and a background's alpha from a 0–100 value; Start must cache the
 * background color before SetFill runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrystalMeter : MonoBehaviour
{
    public RectTransform fill;
    public Image crystalBg;
    private Color color;
    private float fillWidth = 148.0f;

    void Start()
    {
        color = crystalBg.color;
    }

    public void SetFill(float amount)
    {
        // For example, 50 gives a bar 74 wide out of 148.
        fill.sizeDelta = new Vector2(fillWidth * (amount / 100.0f), fill.sizeDelta.y);
        color.a = amount / 100.0f;
        crystalBg.color = color;
    }
}
