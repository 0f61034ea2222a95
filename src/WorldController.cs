/*
 * After the game starts, A or D shifts the camera target left or right, and the virtual camera
 * eases toward it. A left click fires a bullet at the mouse's world position while mana remains,
 * costing 1 mana per shot.
 */
using UnityEngine;

public class WorldController : MonoBehaviour
{
    public Transform vCam;
    public Vector3 target = Vector3.zero;
    public Vector3 moveSpd = new Vector3(8.0f, 0.0f, 0.0f);
    public Bullet bullet;

    public static WorldController shared;
    void Start()
    {
        Shader.SetGlobalFloat("_WindSpeed", 1.0f);
        GD.mana = 0;
        target = vCam.position;

        // shared is assigned in Start, so GD.StartGame relies on this having already run.
        shared = this;
    }

    void Update()
    {
        if (GD.isStarted == false) {
            return;
        }
        Vector3 mov = Vector3.zero;
        // A takes precedence when both keys are held.
        if (Input.GetKey(KeyCode.A)) {
            mov = -moveSpd * Time.deltaTime;
            
        } else if (Input.GetKey(KeyCode.D)) {
            mov = moveSpd * Time.deltaTime;
            
        }
        target += mov;
        target.z = -10.0f;
        vCam.position = Vector3.Lerp(vCam.position, target, Time.deltaTime * 2.0f);

        if (Input.GetMouseButtonDown(0)) {
            if (GD.mana > 0) {
                Shoot();
            }
        }
    }

    private void Shoot()
    {
        GD.mana -= 1;
        Instantiate(bullet, Cam.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity);
        CustomCursor.shared.Shoot();
    }
}
