/*
 * Declares an eleven-member serializable enum; nulo is 7, not 0, so unset fields hold corte.
 */
using System;
using UnityEngine;

[Serializable]
public enum efectoSoud
{
    corte,
    bala,
    lanzamiento,
    salpicadura,
    explosion,
    fireball,
    hit,
    nulo,
    cristales,
    escamas,
    marfil
}
