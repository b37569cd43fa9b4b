/*
 * Declares a serializable enum numbered 0 to 2; the similarly named efectoSoud members sit at 8 to
 * 10.
 */
using System;
using UnityEngine;

[Serializable]
public enum tipos
{
    cristal,
    escamas,
    marfil
}
