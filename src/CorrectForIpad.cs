using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// On iPad devices only, adjusts the menu once at start. It hides the gold effect and the selection
/// borders, switches off the camera's FastMobileBloom, moves several UI objects and sets smaller
/// start sizes on the button particle systems. On other devices nothing changes.
/// </summary>
public class CorrectForIpad : MonoBehaviour {

	public GameObject CameraViewUI;

	public ParticleSystem[] ButtonsPlayNext;
	
	public ParticleSystem[] ButtonsBuyOne;
	public ParticleSystem[] ButtonsBuyOneUpgradeW;

	public ParticleSystem ButtonRemoveADS;
	public ParticleSystem ButtonWatchADS;

	public ParticleSystem[] ButtonsUpgradeW;

	public GameObject[] selectborders;

	public GameObject nointobj;

	public ParticleSystem[] Buttonsset;

	public GameObject perchb;
	public GameObject purchlabel;

	public ParticleSystem BUTTONPL;

	public GameObject goldefff;

	void Start(){
		if (SystemInfo.deviceModel.Contains ("iPad")) {

			goldefff.SetActive (false);
			Camera.main.GetComponent<FastMobileBloom> ().enabled = false;
			CameraViewUI.transform.localPosition = new Vector3 (-9.2f, 10f, 0f);

			perchb.transform.localPosition = new Vector3( 0f,245f, 0f);
			purchlabel.transform.localPosition = new Vector3( 0f,-66f, 0f);

			// The main module is a struct, but its setters write through to the particle system,
			// so assigning to this local copy takes effect.
			var main = ButtonRemoveADS.main;
			main.startSize = 0.17f;

			var main1 = ButtonWatchADS.main;
			main1.startSize = 0.21f;
			
			foreach (GameObject border in selectborders) {
				border.SetActive (false);
			}
			foreach (ParticleSystem ps in ButtonsPlayNext) {
				var main2 = ps.main;
				main2.startSize = 0.22f;
			}
			foreach (ParticleSystem ps in ButtonsBuyOne) {
				var main3 = ps.main;
				main3.startSize = 0.09f;
			}
			foreach (ParticleSystem ps in ButtonsBuyOneUpgradeW) {
				var main4 = ps.main;
				main4.startSize = 0.08f;
			}
			foreach (ParticleSystem ps in ButtonsUpgradeW) {
				var main5 = ps.main;
				main5.startSize = 0.08f;
			}
			foreach (ParticleSystem ps in Buttonsset) {
				var main6 = ps.main;
				main6.startSize = 0.2f;
			}
			// Only the height changes; x and z keep their scene values.
			nointobj.transform.localPosition = new Vector3(nointobj.transform.localPosition.x, 300f, nointobj.transform.localPosition.z);

			var main12 = BUTTONPL.main;
			main12.startSize = 0.265f;

		}
	}
}
