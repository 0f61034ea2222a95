/*
 * Keeps an arrow at the screen edge pointing toward the crystal's zone while that zone has
 * enemies, and parks the arrow far off-screen otherwise. Update calls SetVisible each frame, which
 * picks a side from the zone's index in ZoneManager and the camera's current orthographic bounds.
 */
using UnityEngine;

public class Alert : MonoBehaviour
{
    public Crystal crystal;
    public Transform rotTransform;

    void Start()
    {
        
    }

    void Update()
    {
        SetVisible(crystal.lz.hasEnemies());
    }

    public void SetVisible (bool visible) {
        // Placement uses this frame's camera bounds, so the arrow stays 2 units inside whichever
        // edge is visible as the camera moves.
        if (visible) {
            Bounds currentBounds = Cam.OrthographicBounds();
            // Index 1, and -1 for a zone missing from the list, both fall to the default case.
            int zoneIndex = ZoneManager.shared.zones.IndexOf(crystal.lz);

            switch (zoneIndex) {
                // Left Zone
                case 0:
                    transform.SetX(currentBounds.min.x + 2);
                    rotTransform.SetRotZ(180f);
                    break;

                // Right Zone
                case 2:
                    transform.SetX(currentBounds.max.x - 2);
                    rotTransform.SetRotZ(0);
                    break;

                // Center Zone
                default:

                    // Center zone is visible?
                    if (Vector2.Distance(crystal.transform.position, Cam.main.transform.position) <= (currentBounds.size.x / 2)) {
                        // Moving x far away hides the arrow without disabling the object.
                        transform.SetX(1000000f);
                        
                    } else {

                        // Enemy is to left
                        if (crystal.transform.position.x < Cam.main.transform.position.x) {
                            transform.SetX(currentBounds.min.x + 2);
                            rotTransform.SetRotZ(180f);
                            
                        // Enemy to right
                        } else {
                            transform.SetX(currentBounds.max.x - 2);
                            rotTransform.SetRotZ(0);
                        }
                    }
                    
                    break;
            }
        } else {
            transform.SetX(1000000f);
        }
    }
}
