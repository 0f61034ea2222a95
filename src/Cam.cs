/*
 * Exposes the scene camera statically and computes its orthographic view rectangle in world units,
 * centred on the camera.
 */
using UnityEngine;

public class Cam : MonoBehaviour
{
    public static Camera main;
    void Awake () {
        main = GetComponent<Camera>();
    }

    public static Bounds OrthographicBounds () {
        float screenAspect = (float) Screen.width / Screen.height;
        // orthographicSize is half the height: size 5 on 1920x1080 gives a view 10 high and about
        // 17.8 wide.
        float cameraHeight = Cam.main.orthographicSize * 2;
        return new Bounds (Cam.main.transform.position, new Vector3 (cameraHeight * screenAspect, cameraHeight, 0));
    }
}
