/*
 * Starts a scene through the host after clearing static fields that would otherwise carry over
 * from one test to the next. Time then advances only in fixed frames of 1/60 s. The key and mouse
 * helpers set Input around a Run, so a press is seen as down on its first frame and released
 * afterwards. Get finds an object by name or by parent path, and throws a NullReferenceException
 * when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads play/'s scenes and drives them as a player does: keys, mouse, buttons, frames.
/// </summary>
static class Game
{
    public const float Frame = 1f / 60;

    public static void Load(string scene)
    {
        GD.isPaused = GD.isStarted = GD.isGameOver = false;
        GD.mana = 0;
        GD.crystals = new List<Crystal>();
        Stage.Register();
        Host.Start(scene);
    }

    /// <summary>Gameplay with the Play button clicked and the fades done.</summary>
    public static void Started()
    {
        Load("Gameplay");
        Run(Frame);
        Get<Button>("Play").onClick.Invoke();
        Run(1);
    }

    public static void Run(float seconds)
    {
        // The frame count is rounded: Run(0.1f) runs 6 frames, Run(0.25f) runs 15, and anything
        // under half a frame runs none.
        for (int i = (int)System.Math.Round(seconds / Frame); i > 0; i--) Host.Frame(Frame);
    }

    public static void Hold(KeyCode key, float seconds)
    {
        Input.SetKey(key, true);
        Run(seconds);
        Input.SetKey(key, false);
    }

    public static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.SetMouseButton(true);
        Run(Frame);
        Input.SetMouseButton(false);
    }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public static ParticleSystem[] Portals()
    {
        return new[] { "Zone1", "Zone2", "Zone3" }.SelectMany(z => new[] { 1, 2 }.Select(i => Get<ParticleSystem>(z + "/Portal" + i + "/Particles"))).ToArray();
    }

    public static Enemy Spawn(string kind, string zone, float x, float y)
    {
        Enemy enemy = Object.Instantiate(EnemySpawner.shared.prefabs.Find(p => p.name == kind), new Vector3(x, y, 0), Quaternion.identity);
        enemy.zone = Get<LevelZone>(zone);
        return enemy;
    }
}
