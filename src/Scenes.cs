/*
 * String constants naming scenes, for loading by name.
 */
using UnityEngine;

public static class Scenes
{
    public const string MainMenu = "MainMenu";
    public const string Lobby = "Lobby";
    public const string GamePlay = "GamePlay";
}
