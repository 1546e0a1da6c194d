using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
public class FixRotation : MonoBehaviour {
	void FixedUpdate(){
		// An all-zero quaternion rather than Quaternion.identity; every physics step it cancels
		// out any rotation the object has picked up.
		this.transform.rotation = new Quaternion (0,0,0,0);
	}
}
