/*
 * Global game state in static fields: the pause, started and game-over flags, the mana pool, and
 * the crystal list that ZoneManager fills and Crystal and UIManager read. StartGame, ShowGameOver
 * and Restart also drive the camera target, UI fade, cursor and scene. Restart resets every field
 * before reloading the active scene, so the new scene refills crystals from empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GD
{
    public static bool isPaused = false;
    public static bool isStarted = false;
    public static bool isGameOver = false;
    public static int mana = 0;
    public static List<Crystal> crystals = new List<Crystal>();

    public static bool IsRunning()
    {
        return !isPaused && isStarted && !isGameOver;
    }

    public static void StartGame()
    {
        isStarted = true;
        WorldController.shared.target = Cam.main.transform.position;
        AnimHelper.FadeIn(UIManager.shared.uIControls, 0.5f);
        Cursor.visible = false;
    }

    public static void TogglePause()
    {
        isPaused = !isPaused;
    }

    public static void ShowGameOver()
    {
        // Pausing as well makes IsRunning false once the game is over.
        isPaused = true;
        isGameOver = true;
        GameOverScreen.instance.Show();
        Cursor.visible = true;
        AnimHelper.FadeOut(UIManager.shared.uIControls, 0.5f);
        CustomCursor.shared.enabled = false;
    }

    public static void Restart()
    {
        isPaused = false;
        isStarted = false;
        isGameOver = false;
        mana = 0;
        crystals = new List<Crystal>();
        GameSceneManager.shared.LoadScene(SceneManager.GetActiveScene().name);
    }
}
