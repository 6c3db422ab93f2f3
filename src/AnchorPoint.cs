/*
 * Nine screen anchors in a three-by-three grid, resolved by scr_screenPositions.GetPosition.
 */
using UnityEngine;

public enum AnchorPoint {

	UpperLeft,
	UpperRight,
	UpperCenter,
	MiddleLeft,
	MiddleRight,
	MiddleCenter,
	DownLeft,
	DownRight,
	DownCenter

}
