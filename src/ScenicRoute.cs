/*
 * Pans a camera transform by advancing a target along moveSpd each frame and lerping toward it,
 * keeping z at -10.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenicRoute : MonoBehaviour
{
    public Transform vCam;
    public Vector3 moveSpd = new Vector3(6.0f, 0.0f, 0.0f);
    private Vector3 target = Vector3.zero;

    void Start()
    {
        target = vCam.position;
    }

    void Update()
    {
        target += moveSpd * Time.deltaTime;
        target.z = -10.0f;
        // Closing about 2*deltaTime of the gap per frame makes the camera trail the target
        // smoothly.
        vCam.position = Vector3.Lerp(vCam.position, target, Time.deltaTime * 2.0f);
    }
}
