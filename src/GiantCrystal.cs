/*
 * Shows one of its sprites, chosen by a frame index that ZoneManager derives from camera x.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiantCrystal : MonoBehaviour
{
    public List<Sprite> sprites;
    public SpriteRenderer sr;

    public static GiantCrystal shared;

    private void Awake()
    {
        shared = this;
        sr = GetComponent<SpriteRenderer>();
    }

    public void SetIndex(int index)
    {
        // The 29000 offset keeps the modulo non-negative for negative indexes down to -29000.
        sr.sprite = sprites[(index + 29000) % sprites.Count];
    }
}
