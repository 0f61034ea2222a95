/*
 * Waits three seconds, then loads Gameplay through GameSceneManager's fade.
 */
using UnityEngine;

public class Branding : MonoBehaviour
{
    void Start()
    {
        AnimHelper.Delay(3f, delegate {
            GameSceneManager.shared.LoadScene("Gameplay");
        });
    }

    void Update()
    {
        
    }
}
