/*
 * Extension helpers that set or clamp one axis of a Rigidbody2D's velocity and leave the other
 * axis unchanged.
 */
using UnityEngine;

public static class Rigidbody2dExtensions
{
    public static void SetVelocityX(this Rigidbody2D rb, float x)
    {
        rb.velocity = new Vector2(x, rb.velocity.y);
    }

    public static void SetVelocityY(this Rigidbody2D rb, float y)
    {
        rb.velocity = new Vector2(rb.velocity.x, y);
    }

    public static void ClampX(this Rigidbody2D rb, float min, float max)
    {
        rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x, min, max), rb.velocity.y);
    }

    /// <summary>
    /// Symmetric clamp; for example, max 8 limits x velocity to between -8 and 8.
    /// </summary>
    public static void ClampX(this Rigidbody2D rb, float max)
    {
        rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x, -max, max), rb.velocity.y);
    }
}
