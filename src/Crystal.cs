/*
 * Tracks a crystal's health and slows its child animator once health drops below 50, stopping it
 * at zero. Each hit also pushes health/100 into the fill material. The game ends when no crystal
 * in GD.crystals is left alive.
 */
using UnityEngine;

public class Crystal : MonoBehaviour
{
    public SpriteRenderer fillSR;
    public float health = 100;

    public bool alive = true;
    private Animator animator;
    public LevelZone lz;

    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void TakeDamage(float damage)
    {
        if (!alive) {
            return;
        }
        health -= damage;
        if (health <= 0) {
            health = 0;
            alive = false;
            animator.speed = 0;
            if (GD.crystals.FindAll(c=>{return c.alive;}).Count == 0) {
                GD.ShowGameOver();
            }
        } else if (health < 50) {
            // Animation speed scales with the remaining half of health; for example, health 25
            // gives speed 0.5.
            animator.speed = health / 50;
        }
        fillSR.material.SetFloat("_MultiColor", health / 100);
    }
}
