/*
 * Declares a serializable enum; NPCM is 1 here but 2 in control, so casts between them mismatch.
 */
using System;
using UnityEngine;

[Serializable]
public enum controlado
{
    player,
    NPCM
}
