using UnityEngine;

/// <summary>
/// Keeps the camera behind the target at a fixed distance and height, turning with the target's
/// yaw.
/// </summary>
public class CameraController : MonoBehaviour {
	
	
	private Vector3 offset; // offset between camera and player
	
	private Vector3 targetPossition;
	
	public GameObject target;
	
	public static CameraController Camera_1; 
	
	void Awake()
	{
		if(Camera_1 == null)
		{
			DontDestroyOnLoad(transform.gameObject);
			Camera_1 = this;
		}
		else if(Camera_1 != this)
		{
			Destroy(gameObject);
		}
	}

	void Start ()
	{
		// The offset is captured once, in the target's unturned frame, so the scene's starting placement
		// sets the follow distance whatever way the target faces.
		offset = Quaternion.Inverse (Quaternion.Euler (0, target.transform.eulerAngles.y, 0)) * (target.transform.position - transform.position);
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{	
		float desiredAngle = target.transform.eulerAngles.y;
		Quaternion rotation = Quaternion.Euler (0, desiredAngle, 0);
		// Rotating the offset by the yaw keeps the camera on the same side of the target as it
		// turns.
		transform.position = target.transform.position - (rotation * offset);
		transform.LookAt(target.transform);
	}
}
