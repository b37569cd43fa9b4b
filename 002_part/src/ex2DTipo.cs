using System;
using UnityEngine;

/// <summary>
/// Kept apart from ex2Dtipo, which is spelled differently and orders imagen first.
/// </summary>
[Serializable]
public enum ex2DTipo
{
    texto,
    imagen
}
