/*
 * Declares a three-member serializable enum; start is 0, the value of any unset field.
 */
using System;
using UnityEngine;

[Serializable]
public enum menuTipo
{
    start,
    tienda,
    mision
}
