/*
 * Declares two serializable enums; Unity saves them as integers, so reordering members changes
 * stored values.
 */
using System;
using UnityEngine;

[Serializable]
public enum ConstraintAxis
{
    X,
    Y,
    Z
}

[Serializable]
public enum ControlState
{
    WaitingForFirstTouch,
    WaitingForSecondTouch,
    MovingCharacter,
    WaitingForMovement,
    ZoomingCamera,
    RotatingCamera,
    WaitingForNoFingers
}
