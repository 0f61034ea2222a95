/*
 * Shows the start menu canvas. Clicking its button fades the menu out, starts the game through GD
 * and destroys the menu. skipMainMenu does the same after 0.1 s without showing the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    private Canvas canvas;
    private CanvasGroup canvasGroup;
    private Button button;
    public bool skipMainMenu = false;
    public float fadeTime = 0.4f;
    void Start()
    {
        canvas = GetComponent<Canvas>();
        canvasGroup = GetComponent<CanvasGroup>();
        button = GetComponentInChildren<Button>();
        button.onClick.AddListener(StartGame);

        if (skipMainMenu) {
            AnimHelper.Delay(0.1f, delegate {
                GD.StartGame();
                Destroy(gameObject);
            });
        } else {
            canvas.enabled = true;
        }

    }

    void Update()
    {
        
    }

    void StartGame () {
        // Removing the listener first stops a second click from starting another fade and a second
        // GD.StartGame.
        button.onClick.RemoveListener(StartGame);
        AnimHelper.FadeOut(canvasGroup, fadeTime, delegate {
            GD.StartGame();
            Destroy(gameObject);
        });
    }
}
