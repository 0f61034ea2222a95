/*
 * Each LateUpdate sets x to offset plus ZoneManager's camera degree times change, so by default it
 * moves opposite the camera.
 */
using UnityEngine;

public class OtherSide : MonoBehaviour
{
    public float change = -1.0f;
    public float offset;

    private void Start()
    {
        
    }

    private void LateUpdate()
    {
        transform.SetX(offset + ZoneManager.shared.currentDegree * change);
    }
}
