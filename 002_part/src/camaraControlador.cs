/*
 * Each frame, places this camera behind the target: an offset center point, pushed back by a
 * distance and raised by a height, rotated by the target's yaw. The camera then aims at that
 * center.
 */
using UnityEngine;
[System.Serializable]
public class camaraControlador : MonoBehaviour {
	public Transform target;
	public double smooth=  .3f;
	public double distance2=200;
	public double distanceAltura= .3f;
	public double camaraY;
	public double camaraX;
	public double camaraZ;
	double yVelocity;
	public int distanceMin=6;
	public int distanceMax=500;
	public virtual void  Update (){
		
		float currentYAngle = target.eulerAngles.y;
		
		var centerPosition = new Vector3((target.position.x + (float)camaraX),(target.position.y + (float)camaraY), target.position.z +  (float)camaraZ);
		var newPosition = centerPosition;
		// The cast drops any fraction of distance2 before it is clamped to the min/max range.
		distance2 = Mathf.Clamp((int)distance2, distanceMin, distanceMax);
		
		newPosition += Quaternion.Euler (0, currentYAngle, 0) * new Vector3 (0, (float)distanceAltura, -(float)distance2);
		transform.position = newPosition;
		transform.LookAt (centerPosition);
	}
}
