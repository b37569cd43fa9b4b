/*
 * Serializable enum with three values selecting a scroll direction, including a combined one.
 */
using UnityEngine;

[System.Serializable]
public enum ScrollDirection{
	LeftToRight,
	DownToUp,
	LeftToRightAndDownToUp
}
