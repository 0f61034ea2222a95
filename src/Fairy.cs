/*
 * A pickup triggered by hovering once the game has started: a charged fairy plays a sound,
 * switches to baseMat, adds 3 mana capped at 50, and starts recharging. Update restores glowMat
 * and energy when the countdown ends.
 */
using UnityEngine;

public class Fairy : MonoBehaviour
{
    public AudioClip aClip;
    public float speed = 1.0f;
    public bool hasEnergy = true;
    public float rechargeTime = 5.0f;
    public float curDelay = 0.0f;
    public Material glowMat;
    public Material baseMat;
    public SpriteRenderer bodySr;
    public float curRecharge = 0.0f;

    void OnMouseOver()
    {
        if (GD.isStarted == false) {
            return;
        }
        if (hasEnergy == true) {
            UIManager.shared.PlaySound(aClip, 0.7f);
            bodySr.material = baseMat;
            curRecharge = rechargeTime;
            hasEnergy = false;
            GD.mana += 3;
            CustomCursor.shared.Pickup();
            // For example, mana 49 becomes 52 and is then capped to 50.
            if (GD.mana > 50) {
                GD.mana = 50;
            }
        }
    }

    void Update()
    {
        if (curRecharge > 0) {
            curRecharge -= Time.deltaTime;
        } else {
            if (hasEnergy == false) {
                hasEnergy = true;
                bodySr.material = glowMat;
            }
        }
    }

    /// <summary>
    /// Returns a unit vector at a uniformly random angle.
    /// </summary>
    public Vector2 RandomVector2()
    {
        float angle = Random.value * (2 * Mathf.PI);
        return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
    }
}
