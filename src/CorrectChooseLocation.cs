using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
/// <summary>
/// Holds one static flag, shared by all instances and scenes, which CorrectChooseLoc flips on each
/// call.
/// </summary>
public class CorrectChooseLocation : MonoBehaviour{
	
	public static bool correctchooselocbool = true;
	public void CorrectChooseLoc(){
		if (correctchooselocbool) {
			correctchooselocbool = false;
		} else {
			correctchooselocbool = true;
		}
	}
}
