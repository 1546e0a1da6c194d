using UnityEngine;

public class RotateBallForward : MonoBehaviour {

	public float speed;
	public Animator sphere;
	void Update () {
		// Rolls forward every frame around X alone; the turn is per frame, not scaled by deltaTime.
		gameObject.transform.Rotate (0.5f*speed, 0f, 0f);

		// Left and right tilt the ball around Z in opposite directions.
		if (Input.GetKey (KeyCode.LeftArrow)) {
			gameObject.transform.Rotate (0f, 0f, 0.5f * speed);
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			gameObject.transform.Rotate (0f, 0f, -0.5f* speed);
		}
		}
	public void ololo(){
		sphere.SetBool("jump",false);
	}

}
