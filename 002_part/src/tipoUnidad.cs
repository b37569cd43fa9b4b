/*
 * Declares a three-member serializable enum; alcance is 0, so unset fields default to it.
 */
using System;
using UnityEngine;

[Serializable]
public enum tipoUnidad
{
    alcance,
    corta,
    alcanceEstatico
}
