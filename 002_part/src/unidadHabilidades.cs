/*
 * Declares a nine-member serializable enum; Nulo is 0, so unset fields start there.
 */
using System;
using UnityEngine;

[Serializable]
public enum unidadHabilidades
{
    Nulo,
    bolaFuego,
    acido,
    pinchos,
    envestida,
    rayo,
    convocar,
    misiles,
    escudo
}
