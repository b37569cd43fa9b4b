/*
 * Declares a fifteen-member serializable enum; Nulo is 0, the default, and Centelisk, 14, comes
 * last.
 */
using System;
using UnityEngine;

[Serializable]
public enum unidadClase
{
    Nulo,
    Artillero,
    Mago,
    Furia,
    Robot,
    GuerreroPesado,
    Psiquico,
    GuerreroLiviano,
    Ubilisk,
    Darkantis,
    Obelisk,
    Mineral,
    construccion,
    Boss,
    Centelisk
}
