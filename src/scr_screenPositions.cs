/*
 * Converts an AnchorPoint into the world position of that screen corner, edge midpoint or center,
 * placed on the main camera's near clip plane.
 */
using UnityEngine;

class scr_screenPositions : MonoBehaviour {

	/// <summary>
	/// x and y are viewport fractions, 0,0 bottom-left to 1,1 top-right; z is the distance in world
	/// units from the camera, here its near clip plane.
	/// </summary>
	public static Vector3 GetPosition(AnchorPoint anchorPoint) {
		
		// Upper, Middle and Down map to viewport y 1, 0.5 and 0; Left, Center and Right map to x
		// 0, 0.5 and 1. For example, MiddleRight is (1, 0.5).
		switch(anchorPoint) {
			
		case AnchorPoint.DownCenter:
			
			return Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0f, Camera.main.nearClipPlane));
			
		case AnchorPoint.DownLeft:

			return Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, Camera.main.nearClipPlane));
			
		case AnchorPoint.DownRight:

			return Camera.main.ViewportToWorldPoint(new Vector3(1f, 0f, Camera.main.nearClipPlane));
			
		case AnchorPoint.MiddleCenter:
			
			return Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, Camera.main.nearClipPlane));
			
		case AnchorPoint.MiddleLeft:

			return Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.5f, Camera.main.nearClipPlane));
			
		case AnchorPoint.MiddleRight:

			return Camera.main.ViewportToWorldPoint(new Vector3(1f, 0.5f, Camera.main.nearClipPlane));
			
		case AnchorPoint.UpperCenter:
			
			return Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1f, Camera.main.nearClipPlane));
			
		case AnchorPoint.UpperLeft:

			return Camera.main.ViewportToWorldPoint(new Vector3(0f, 1f, Camera.main.nearClipPlane));
			
		case AnchorPoint.UpperRight:

			return Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, Camera.main.nearClipPlane));
			
		// Reached only for values outside the nine named anchors, such as a cast integer; the
		// caller then receives Vector3.zero.
		default :
			
			Debug.LogWarning("Failed to retrieve anchor");
			
			break;
			
		}
		
		return Vector3.zero;
        
    }
	
}
