/*
 * Plays this object's Animation whenever a collider tagged Ball enters its trigger.
 */
using UnityEngine;

public class BlockReaction : MonoBehaviour {

   	void OnTriggerEnter(Collider col)
	{
		if (col.transform.gameObject.tag == "Ball"){ GetComponent<Animation>().Play(); }
	}


}
