/*
 * Plain data types with no behavior: a mercenary's hidden, available or disabled state, a bundle
 * of spiral settings, and image stretch and alignment choices.
 */
using UnityEngine;

public enum MercenaryState {
	Hidden,
	Available,
	Disabled,
}

public struct SpiralSettings {
	public int numArms;
	public int numPPA;
	public float partSep;
	public float turnDist;
	public float vertDist;
	public float originOffset;
	public float turnSpeed;
	public float fade;
	public float size;
}

public enum ImageStretchEnum {
	None,
	FitWidth,
	FitHeight,
	FitWidthAndHeight,
}

public enum ImageAlignmentEnum {
	Center,
	Top,
	Bottom,
}
