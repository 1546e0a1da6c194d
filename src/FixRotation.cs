using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
public class FixRotation : MonoBehaviour {
	void FixedUpdate(){
		// Every physics step it cancels out any rotation the object has picked up.
		this.transform.rotation = Quaternion.identity;
	}
}
