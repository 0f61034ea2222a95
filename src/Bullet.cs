/*
 * Plays a shot: a body sprite streaks from below the camera to the bullet's spawn point, then the
 * whole object is removed. A trigger hit on an Enemy deals 1 damage, only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Vector3 speed = new Vector3(0, 0, 10);
    public Vector3 target = Vector3.zero;
    public List<AudioClip> aClips;
    public Transform body;
    public SpriteRenderer bodySr;
    public AudioClip aClip;

    void Start() {
        // The spawn position, flattened to z 0, is where the streak ends.
        target = this.transform.position;
        target.z = 0;

        body.transform.position = new Vector3(Cam.main.transform.position.x, -10, -10);
        // The streak takes 0.1 s. The body then hides and the object is destroyed 0.1 s later,
        // about 0.2 s after spawn.
        AnimHelper.AnimatePositionLinear(body.gameObject, target, 0.1f, delegate {
            AnimHelper.Delay(0.1f, delegate {
                bodySr.enabled = false;
                Destroy(gameObject);  
            });
            
        });

        UIManager.shared.PlaySound(aClips.RandomItem(), 0.7f);
    }

    void Update()
    {
        // Movement handled by AnimHelper above
    }

    /// <summary>
    /// Cleared on the first enemy hit, so one bullet damages only one enemy.
    /// </summary>
    bool alive = true;
    void OnTriggerEnter2D (Collider2D other) {
        if (!alive) return;

        if (other.CompareTag("Enemy")) {
            other.GetComponent<Enemy>().TakeDamage(1);
            alive = false;
            UIManager.shared.PlaySound(aClip);
        }
    }
}
