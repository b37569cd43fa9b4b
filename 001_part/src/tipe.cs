/*
 * Serializable four-value enum whose first member, Nulo, precedes three named kinds.
 */
using UnityEngine;


[System.Serializable]
public enum tipe {
    Nulo,
    cristal,
    escama,
    marfil
}
