/*
 * Each LateUpdate turns the object toward Cam.main and, unless adjustY is off, moves its world y
 * with the change in camera distance.
 */
using UnityEngine;

public class FaceTheCam : MonoBehaviour
{
    private float fullDis;
    private float dis;

    public bool adjustY = true;
    public float offset = 0.5f;
    void Start()
    {
        // Reference distance, measured once from the parent's start position.
        fullDis = Vector3.Distance(transform.parent.transform.position, Cam.main.transform.position);
    }

    void LateUpdate()
    {
        transform.LookAt(Cam.main.transform);
        if (adjustY == false) {
            return;
        }
        dis = Vector3.Distance(transform.position, Cam.main.transform.position);
        // At the starting distance y is -2.5; each unit farther raises y by offset.
        transform.SetY((dis - fullDis) * offset + -2.5f);
    }
}
