/*
 * Passes sway settings to the sprite's material, along with the sprite's UV rectangle within its
 * texture as _UvStart and _UvSize.
 */
using UnityEngine;

public class WindSway : MonoBehaviour
{
    [Range(0, 5)]
    public float strength = 0.5f;
    [Range(0,1)]
    public float yOffset = 0.4f;
    [Range(0, 1)]
    public float bendResist = 1;
    [Range(0, 5)]
    public static float windSpeed = 1f;

    private SpriteRenderer sr;
    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();

        // sr.material gives this renderer its own material copy, so these values apply per sprite.
        sr.material.SetFloat("_Strength", strength);
        sr.material.SetFloat("_YOffset", yOffset);
        sr.material.SetFloat("_BendResist", bendResist);

        // The bounds start inverted so the first UV replaces both. A sprite spanning 0.25 to 0.5
        // in x gives a start of 0.25 and a size of 0.25.
        Vector2 min = new Vector2(1, 1);
        Vector2 max = new Vector2(0, 0);

        foreach (Vector2 uvi in sr.sprite.uv)
        {
            min.x = Mathf.Min(min.x, uvi.x);
            min.y = Mathf.Min(min.y, uvi.y);
            max.x = Mathf.Max(max.x, uvi.x);
            max.y = Mathf.Max(max.y, uvi.y);
        }
        var size = max - min;

        sr.material.SetVector("_UvStart", min);
        sr.material.SetVector("_UvSize", size);
    }

    void Update()
    {
    }
}
