using UnityEngine;

public class PauseScreen : MonoBehaviour
{
    private Canvas canvas;
    private CanvasGroup canvasGroup;
    public float fadeTime = 0.4f;
    
    void Start()
    {
        canvas = GetComponent<Canvas>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    void Update()
    {
        // Ignores the pause key before the game starts and after game over.
        if (!GD.isStarted || GD.isGameOver) return;
        if (Input.GetKeyDown(KeyCode.P)) {
            GD.TogglePause();
            HandleFade();
        }
    }

    void HandleFade () {
        if (GD.isPaused) {
            canvas.enabled = true;
            AnimHelper.FadeIn(canvasGroup, fadeTime, delegate {
                // Time stops only after the fade-in finishes, if the game is still paused. The fade
                // runs on Time.deltaTime, which is 0 at timeScale 0, so it would stall.
                if (GD.isPaused) Time.timeScale = 0;
            });
        } else {
            // Time resumes before fading out, for the same reason.
            Time.timeScale = 1;
            AnimHelper.FadeOut(canvasGroup, fadeTime, delegate {
                canvas.enabled = false;
            });
        }
    }
}
