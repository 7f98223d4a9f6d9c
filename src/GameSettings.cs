/*
 * Serializable settings holding only the mute flag, which is off by default.
 */
using System;
using UnityEngine;

[Serializable]
public class GameSettings
{
    public bool isMuted;

    public GameSettings(bool isMuted = false)
    {
        this.isMuted = isMuted;
    }
}
