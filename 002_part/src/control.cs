/*
 * Declares a four-member serializable enum; player is 0 and nulo is 3.
 */
using System;
using UnityEngine;

[Serializable]
public enum control
{
    player,
    NPC,
    NPCM,
    nulo
}
