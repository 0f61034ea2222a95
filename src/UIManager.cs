/*
 * Refreshes three crystal meters and the mana meter from GD on each OnGUI call, and plays 2D
 * sounds through temporary audio objects.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public CrystalMeter c1;
    public CrystalMeter c2;
    public CrystalMeter c3;
    public ManaMeter manaMeter;

    public CanvasGroup uIControls;

    public static UIManager shared;

    private void Awake()
    {
        uIControls = GetComponent<CanvasGroup>();
        shared = this;
    }

    private void OnGUI()
    {
        // Reads indexes 0–2 of GD.crystals in ZoneManager's left-to-right order, so three crystals
        // must be registered before the first OnGUI.
        c1.SetFill(GD.crystals[0].health);
        c2.SetFill(GD.crystals[1].health);
        c3.SetFill(GD.crystals[2].health);
        manaMeter.SetFill(GD.mana);
    }

    public void PlaySound(AudioClip clip)
    {
        PlaySound(clip, 1.0f);
    }

    public void PlaySound(AudioClip clip, float volume)
    {
        // Each call gets its own source, destroyed after the clip's length, so sounds can overlap.
        GameObject tempGO = new GameObject("TempAudio");
        AudioSource aSource = tempGO.AddComponent<AudioSource>();
        aSource.clip = clip;
        aSource.volume = volume;
        // A value of 0 plays the sound fully 2D, unaffected by position.
        aSource.spatialBlend = 0.0f;
        aSource.Play();
        GameObject.Destroy(tempGO, clip.length);
    }

    
}
