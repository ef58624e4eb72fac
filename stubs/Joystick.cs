// Stand-in for the on-screen stick control. A host puts a finger on it at an offset from its centre, in
// stick radii (x right, y up), and lifts it again; GetDirection reports the way from the finger back to
// the centre, at most 1 long.
using System;
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public event Action OnJoystickTouched;
	
	Vector2 finger;
	
	public Vector2 GetDirection ()
	{
		float length = Math.Max (1, finger.magnitude);
		return new Vector2 (-finger.x / length, -finger.y / length);
	}
	
	public void Touch (float right, float up)
	{
		finger = new Vector2 (right, up);
		if (OnJoystickTouched != null)
			OnJoystickTouched ();
	}
	
	public void Release ()
	{
		finger = new Vector2 (0, 0);
	}
}
