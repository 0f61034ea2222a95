/*
 * Moves a layer along x toward a point between its origin and the camera, smoothed each frame.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    public Vector2 offset = new Vector2(1f, 1f);

    private float xOffset;

    private Vector3 startingPos;
    private Vector3 targetPos;

    void Start()
    {
        startingPos = transform.position;
    }

    public void SetXOffset (float xo) {
        this.xOffset = xo;
    }

    public float originX () {
        return startingPos.x + xOffset;
    }

    void Update()
    {
        targetPos = transform.position;
        // offset.x 0 keeps the layer at its origin and 1 tracks the camera. Origin 10, camera 30
        // and offset 0.5 give 20.
        targetPos.x = originX() + (Cam.main.transform.position.x - originX()) * offset.x;

        // At 60 fps the factor is 0.33 per frame. Vector3.Lerp clamps it to 1 when a frame lasts
        // over 0.05 s.
        transform.position = Vector3.Lerp(transform.position, targetPos, 20 * Time.deltaTime);
    }
}
