/*
 * Declares an eighteen-member serializable enum; nulo is 9, and corte is 2 here but 0 in
 * efectoSoud.
 */
using System;
using UnityEngine;

[Serializable]
public enum efectoXF
{
    garra1,
    garra2,
    corte,
    balaExplo,
    rastro,
    blood1,
    bloodGreen,
    hit,
    humo,
    nulo,
    teleport,
    cristales,
    escamas,
    marfil,
    convocacion0,
    convocacion1,
    convocacion2,
    curacion
}
