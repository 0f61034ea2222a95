/*
 * Reads keyboard and mouse each frame to move a Rigidbody2D player sideways with smoothing, jump
 * on Space, turn an aimer toward the cursor and spawn a Bullet on left click.
 */
using UnityEngine;

public class PlayerContoller : MonoBehaviour
{
    [Range(0, .3f)] 
    [SerializeField] 
    private float movementSmoothing = .05f;
    /// <summary>
    /// Rate state that SmoothDamp updates through ref. It must persist across frames.
    /// </summary>
    private Vector3 m_Velocity = Vector3.zero;

    private Rigidbody2D rb;
    public Vector2 moveSpd = new Vector2(8f, 0f);
    public float maxSpd = 8;
    public float jumpSpd = 8;
    public Bullet bullet;
    public Transform aimer;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        Shader.SetGlobalFloat("_WindSpeed", 0.4f);
    }

    void Update()
    {
        Vector2 spd = Vector2.zero;
        if (Input.GetKey(KeyCode.A)) {
            // A wins when both A and D are held.
            spd = -moveSpd;
        } else if (Input.GetKey(KeyCode.D)) {
            spd = moveSpd;
        }
        // The target keeps the current vertical velocity, so the smoothing acts on horizontal
        // speed.
        Vector3 spd3 = new Vector2(spd.x, rb.velocity.y);
        rb.velocity = Vector3.SmoothDamp(rb.velocity, spd3, ref m_Velocity, movementSmoothing);

        if (Input.GetKeyDown(KeyCode.Space)) {
            // The jump is not gated by IsGrounded.
            rb.AddForce(new Vector2(0, jumpSpd), ForceMode2D.Impulse);
        }

        Vector2 direction = Cam.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        // Angle in degrees from +x toward the cursor, so a cursor straight above gives 90.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        aimer.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        if (Input.GetMouseButtonDown(0)) Shoot();
    }

    void FixedUpdate () {
        if (IsGrounded()) {
            Debug.Log(Time.deltaTime);
        }
    }

    public bool IsGrounded() {
        // True when a collider lies within 5 units straight below the pivot. RaycastHit2D converts
        // to bool.
        return Physics2D.Raycast(transform.position, -Vector2.up, 5);
    }

    void Shoot() {
        // The bullet spawns at the player with the aimer's rotation.
        GameObject.Instantiate(bullet, transform.position, aimer.rotation);
    }
}
