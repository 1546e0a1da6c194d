using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each LateUpdate, after other objects have moved, eases the camera toward the target plus
/// offsetPosition, rotating the offset with the target in Self space, and optionally turns to face
/// the target.
/// </summary>
public class FollowCamera : MonoBehaviour{

	[SerializeField]
	private Transform target;

	public Vector3 offsetPosition;
	public bool lookAt;
	public float smoothspeed;

	[SerializeField]
	private Space offsetPositionSpace = Space.Self;

	void LateUpdate()
	{
		Refresh();
	}
	/// <summary>
	/// The Lerp factor is smoothspeed times deltaTime; with 5 at 60 fps, about 8 percent of the gap
	/// closes each frame.
	/// </summary>
	public void Refresh()
	{
		if (offsetPositionSpace == Space.Self)
			transform.position =Vector3.Lerp(transform.position,target.TransformPoint(offsetPosition),smoothspeed*Time.deltaTime);
		else
			transform.position = Vector3.Lerp(transform.position,target.position + offsetPosition,smoothspeed*Time.deltaTime);

		if (lookAt) 
			transform.LookAt (target);
	}
}
