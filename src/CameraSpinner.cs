/*
 * Each frame copies ZoneManager's currentDegree onto this object's Y rotation.
 */
using UnityEngine;

public class CameraSpinner : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        transform.SetRotY(ZoneManager.shared.currentDegree);
    }
}
