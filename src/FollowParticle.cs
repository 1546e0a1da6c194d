using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Copies the ball's world position onto this object every frame, with no offset.
/// </summary>
public class FollowParticle : MonoBehaviour {

	public Transform Ball;

	private void Update(){
		this.transform.position = new Vector3 (Ball.position.x, Ball.position.y, Ball.position.z);

	
	}
}
