using UnityEngine;

public class Portal : MonoBehaviour
{
    private ParticleSystem ps;
    private SpriteRenderer sr;
    public AudioClip aClip;
    void Start()
    {
        ps = GetComponentInChildren<ParticleSystem>();
        sr = GetComponentInChildren<SpriteRenderer>();
        StopPortal();
    }

    /// <summary>
    /// The sprite appears 1 s after the particles start, unless they have stopped by then.
    /// </summary>
    public void StartPortal()
    {
        ps.Play();
        AnimHelper.Delay(1.0f, ()=>{
            if (ps.isEmitting) sr.enabled = true;
        });
        AudioSource.PlayClipAtPoint(aClip, transform.position);
    }
    public void StopPortal()
    {
        ps.Stop();
        sr.enabled = false;
    }
}
