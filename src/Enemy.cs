/*
 * Drives one enemy that pushes its rigidbody toward its zone's crystal along x and drains that
 * crystal while within 2 units of it. Update acts only on frames where curDelay has run out, and
 * after each such frame a roll against reaction may start a random pause. TakeDamage flashes the
 * particles white for hitDelay. At zero health it bursts the particles, plays a sound, fades the
 * body and destroys the object. zone must be assigned before Start, which EnemySpawner does right
 * after instantiating; TakeDamage relies on the rigidbody and particles cached there.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public Vector2 moveSpd = new Vector2(8.0f, 0.0f);
    public float maxSpd = 8.0f;
    public Crystal targetCrystal;
    public float health = 100;
    /// <summary>
    /// Chance, on each acting frame, of starting a pause of up to delay seconds.
    /// </summary>
    public float reaction = 0.5f;
    public float delay = 0.5f;
    private Rigidbody2D rb;
    public float curDelay = 0.0f;
    private bool alive = true;
    public bool flying = false;
    public int points = 0;
    public float damageOverTime = 2.0f;
    private ParticleSystem ps;
    public LevelZone zone;
    public SpriteRenderer bodySr;
    public AudioClip aClip;
    public List<AudioClip> aClips;

    /// <summary>
    /// x and y are the minimum and maximum seconds between attack sounds.
    /// </summary>
    private Vector2 audioDelays = new Vector2(0.5f, 1.5f);
    private float audioDelay = 0.0f;
    private float hitDelay = 0.4f;
    private float curHitDelay = 0.0f;

    /// <summary>
    /// Original particle start color, restored by Update when the white hit flash ends.
    /// </summary>
    private ParticleSystem.MinMaxGradient mmGrad;

    public void TakeDamage(float damage) 
    {
        if (!alive) {
            return;
        }
        ParticleSystem.MainModule mainModule = ps.main;
        mainModule.startColor = Color.white;
        // Restarting the timer on every hit keeps the flash white until 0.4 s after the latest
        // hit.
        curHitDelay = hitDelay;

        health -= damage;
        if (health <= 0) {
            alive = false;
            ParticleSystem.SizeBySpeedModule sizeBySpeedModule = ps.sizeBySpeed;
            sizeBySpeedModule.enabled = false;
            mainModule.startSpeed = 15;
            mainModule.startSize = 0.4f;
            ParticleSystem.EmissionModule emissionModule = ps.emission;
            emissionModule.rateOverTime = 300;
            rb.velocity = Vector2.zero;
            mainModule.gravityModifierMultiplier = 2;
            UIManager.shared.PlaySound(aClip);
            // The burst runs for 0.2 s, then particles stop and _Fade animates from 0 to 1 before
            // the object is destroyed.
            AnimHelper.Delay(0.2f, ()=>{
                ps.Stop();
                AnimHelper.AnimateFloat(bodySr.material, "_Fade", 0.0f, 1.0f, ()=>{
                    Destroy(gameObject);
                });
            }
            );
        }
    }

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        targetCrystal = zone.crystal;
        ps = GetComponentInChildren<ParticleSystem>();
        ParticleSystem.MainModule mainModule = ps.main;
        mmGrad = mainModule.startColor;
    }

    void Update()
    {
        if (alive == false) {
            return;
        }
        if (curHitDelay > 0) {
            curHitDelay -= Time.deltaTime;
            if (curHitDelay <= 0) {
                ParticleSystem.MainModule mainModule = ps.main;
                mainModule.startColor = mmGrad;
            }
        }
        if (curDelay <= 0.0f) {
            // Once its crystal is dead, the enemy kills itself with exactly its remaining health.
            if (targetCrystal.alive == false) {
                TakeDamage(health);
                return;
            }
            if (flying == true) {
                rb.AddForce(new Vector3(0.0f, Random.Range(-50.0f, 50.0f), 0.0f) * Time.deltaTime, ForceMode2D.Impulse);
            }
            // A 2-unit dead zone around the crystal: with the crystal at x=10, an enemy at 7
            // pushes right, while one at 9 attacks.
            if (targetCrystal.transform.position.x > transform.position.x + 2.0f) {
                rb.AddForce(moveSpd * Time.deltaTime, ForceMode2D.Impulse);
            } else if (targetCrystal.transform.position.x < transform.position.x - 2.0f) {
                rb.AddForce(-moveSpd * Time.deltaTime, ForceMode2D.Impulse);
            } else {
                // Scaled by deltaTime, so damageOverTime is damage per second, 2 by default.
                targetCrystal.TakeDamage(damageOverTime * Time.deltaTime);
                if (audioDelay <= 0.0f) {
                    AudioSource.PlayClipAtPoint(aClips.RandomItem(), transform.position);
                    audioDelay = Random.Range(audioDelays.x, audioDelays.y);
                    
                } else {
                    audioDelay -= Time.deltaTime;
                }
                
            }

            if (transform.position.y > 7.0f) {
                transform.SetY(7.0f);
            }

            rb.ClampX(maxSpd);
            // With reaction 0.5, about half the acting frames start a pause between 0 and delay
            // seconds.
            if (Random.Range(0.0f, 1.0f) < reaction) {
                curDelay = Random.Range(0.0f, delay);
            }
        } else {
            curDelay -= Time.deltaTime;
        }
    }
}
