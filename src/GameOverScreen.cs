/*
 * A game over canvas that fades in when Show is called, with a button that calls GD.Restart.
 * TriggerGameOver only forwards to GD.ShowGameOver.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScreen : MonoBehaviour
{
    public static GameOverScreen instance;
    private Canvas canvas;
    private CanvasGroup canvasGroup;
    private Button button;
    public float fadeTime = 0.4f; 
    
    void Start()
    {
        // instance is set in Start, not Awake, so it is null for any code that runs before this
        // Start.
        instance = this;
        canvas = GetComponent<Canvas>();
        canvasGroup = GetComponent<CanvasGroup>();
        button = GetComponentInChildren<Button>();
        button.onClick.AddListener(delegate { 
            GD.Restart();
        });
    }

    public void TriggerGameOver () {
        GD.ShowGameOver();
    }

    public void Show () {
        canvas.enabled = true;
        AnimHelper.FadeIn(canvasGroup, fadeTime, delegate {
            
        });
    }
}
