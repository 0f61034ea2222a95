/*
 * Drives a full-screen fade overlay for scene changes. LoadScene fades the overlay in and then
 * loads the scene, and the sceneLoaded handler fades it back out and hides the canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneManager : MonoBehaviour
{
    private Canvas canvas;
    private CanvasGroup canvasGroup;
    public static GameSceneManager shared;

    void Start()
    {
        shared = this;
        canvas = GetComponent<Canvas>();
        canvasGroup = GetComponent<CanvasGroup>();
        canvas.enabled = true;
        // The handler is added in Start, so the delayed call below fades out the scene that was
        // already loaded.
        SceneManager.sceneLoaded += OnSceneLoaded;
        
        // Fade in the first load
        AnimHelper.Delay(0.4f, delegate {
            OnSceneLoaded(SceneManager.GetActiveScene(), LoadSceneMode.Single);
        });
    }

    public void LoadScene (string scene) {
        canvas.enabled = true;
        AnimHelper.FadeIn(canvasGroup, 0.4f, delegate {
            // The scene loads only after the overlay is fully opaque.
            SceneManager.LoadScene(scene);
        });
    }

    void OnSceneLoaded (Scene scene, LoadSceneMode mode) {
        AnimHelper.FadeOut(canvasGroup, 0.4f, delegate {
            canvas.enabled = false;
        });
    }
}
