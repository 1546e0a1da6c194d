using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps the object at the ball's position plus a fixed world offset, every frame.
/// </summary>
public class FollowLight : MonoBehaviour {

	public Transform Ball;

	public Vector3 StartOffset;
	private void Update(){

		transform.position = Ball.position + StartOffset;
	
	}
}
