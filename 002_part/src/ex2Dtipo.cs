using System;
using UnityEngine;

/// <summary>
/// imagen is 0 here but 1 in ex2DTipo (Ex2D_Dinamico.cs); converting between them by cast swaps the
/// meaning.
/// </summary>
[Serializable]
public enum ex2Dtipo
{
    imagen,
    font
}
