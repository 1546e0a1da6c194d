using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// Shows an interstitial ad when the static EventCallAlert is invoked. It shows at most once per
/// DeltaTime seconds, counted from the last show or the last ad close, and only when TEST is true.
/// </summary>
public class ControlShowADS : MonoBehaviour {
	private float time;
	[Header("Varible for test in app")]
	public bool TEST;
	public float DeltaTime;

	// Action for call in other class
	public static System.Action EventCallAlert;

	public static void ADS_Show(){
		AMEvents.Ad.Interstitial.Show ();
		Debug.Log ("showads");
	}

	void Start(){
		// Clearing first leaves only this instance's handler on the static action.
		EventCallAlert = null;
		EventCallAlert += ShowAlert;

		AMEvents.Ad.Interstitial.Closed -= Reset;
		AMEvents.Ad.Interstitial.Closed += Reset;

		AMEvents.Ad.RewardedVideo.Closed -= Reset;
		AMEvents.Ad.RewardedVideo.Closed += Reset;
	}

	/// <summary>
	/// A scene load destroys this script, so its Reset leaves the close events with it.
	/// </summary>
	void OnDestroy(){
		AMEvents.Ad.Interstitial.Closed -= Reset;
		AMEvents.Ad.RewardedVideo.Closed -= Reset;
	}

	public void ShowAlert(){
		if (ControllAlert) {
			if (AMEvents.Ad.Interstitial.IsReady()) {
				if (!AMEvents.Ad.Banner.IsAdDisabled()) {
					ADS_Show ();
				}
			}
		}
	}

	public bool ControllAlert {
		get {
			// Reading the property restarts the interval whenever it has elapsed, even when TEST
			// is false.
			if (Time.time - time >= DeltaTime) {
				time = Time.time;
				return TEST;
			}
			return false;
		}
	}

	private void Reset(){
		time = Time.time;
	}
}
