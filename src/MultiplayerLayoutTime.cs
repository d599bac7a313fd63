/*
 * Counts seconds spent with one player count and canvas orientation.
 */
using UnityEngine;

[System.Serializable]
public struct MultiplayerLayoutTime
{
    public PlayerNumber multiplayerScreen;
    public CanvasPosition canvasOrientation;
    public int time;

    public void AddSecond()
    {
        time++;
    }
}
