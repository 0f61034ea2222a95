/*
 * Eases a bar's height toward mana out of 50, drawn over 200 units, moving a deltaTime-scaled
 * fraction of the gap on each call.
 */
using UnityEngine;

public class ManaMeter : MonoBehaviour
{
    private float fillHeight = 200;
    public RectTransform fill;
    public void SetFill(float amount)
    {
        fill.sizeDelta = Vector2.Lerp(fill.sizeDelta, new Vector2(fill.sizeDelta.x, fillHeight * (amount / 50.0f)), 5.0f * Time.deltaTime);
    }
}
