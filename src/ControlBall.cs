/*
 * Drives the player ball. Every frame it moves the object forward and steers the ball container
 * sideways within a band of plus or minus 4.5 local units, using the keyboard, tilt or screen
 * taps, and it sets the ball's jump animation. Each ability button starts a coroutine that turns a
 * shield, magnet or stop-time flag on for an action time while draining the button's fill image.
 * The coroutine then refills the image over a reload time and re-enables the button. Stop time
 * halves MoveSpeed and changes the FollowCamera offset, and its end doubles the speed again, so on
 * and off calls must come in pairs. Extra-life methods show and hide the related canvas and effect
 * objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.Events;

public class ControlBall : MonoBehaviour {

	public Transform BallContainer;

	public GameObject Ball;

	public float MoveSpeed;

	public float MoveLeftRightSpeed;

	public MainScriptUpgradeChooseBall MainScript;

	/// <summary>
	/// Fill images and buttons 0 to 2 belong to the abilities limited by stored counts, and 3 to 5
	/// to the endless-mode ones; both halves share the three BallEffects.
	/// </summary>
	public Image[] AbilitiesFillAmount;
	public Button[] AbilitiesButtons;

	public GameObject[] BallEffects;//0 - shield 1 - magnet 2 - stoptime

	/// <summary>
	/// Set to 1 while a shield ability runs and back to 0 when it ends.
	/// </summary>
	public int shieldint;

	/// <summary>
	/// Set to 1 while stop time runs; StopTime reads it to choose between slowing down and
	/// restoring.
	/// </summary>
	public int stoptimeint;

	public SpawnMazesControlMotion sp;

	public bool extralifebool;

	public GameObject ExtraLifeCanvasObject;

	public GameObject ExtraLifeEfeect;

	public GameObject CameraAudio;
	private AudioPlayScript CameraAudioScript;
	/// <summary>
	/// One third of the screen width, which splits tap control into left, middle and right zones.
	/// </summary>
	private int desiredWidth = Screen.width / 3;

	/// <summary>
	/// Copies of MoveSpeed and the camera offset taken in Start, which resetspeedfromstoptime
	/// restores.
	/// </summary>
	private float setspeed;

	private Vector3 setcamerapos;

	public AudioSource ass;

	/// <summary>
	/// True selects tilt steering on phones and false selects tap zones; ChangeControl flips it.
	/// </summary>
	public bool ControlGyroTapBool = true;

	void Start(){
		
		setcamerapos = Camera.main.GetComponent<FollowCamera> ().offsetPosition;
		setspeed = MoveSpeed;
		CameraAudioScript = CameraAudio.GetComponent<AudioPlayScript> ();
	}

	public void extraboff(){
		ExtraLifeEfeect.SetActive (false);
		ExtraLifeCanvasObject.SetActive (false);
	}
	/// <summary>
	/// With an extra life left, it shows the effect and canvas and hides canvas child 1 after a
	/// second. Otherwise it turns on the effect's inner child and hides both objects after a
	/// second.
	/// </summary>
	public void ExraLifeOnOff(){
		if (extralifebool) {
			ExtraLifeEfeect.SetActive (true);
			ExtraLifeCanvasObject.SetActive (true);
			StartCoroutine (SetActiveFalse (ExtraLifeCanvasObject.transform.GetChild (1).gameObject, 1f));
		}
		else {
			ExtraLifeEfeect.transform.GetChild (0).GetChild (1).gameObject.SetActive (true);
			StartCoroutine (SetActiveFalse (ExtraLifeCanvasObject, 1f));
			StartCoroutine (SetActiveFalse (ExtraLifeEfeect, 1f));
		}
	}
	/// <summary>
	/// Deactivates obj after time seconds of scaled game time.
	/// </summary>
	IEnumerator SetActiveFalse(GameObject obj, float time){
		yield return new WaitForSeconds (time);
		obj.SetActive (false);
	}
	/// <summary>
	/// Restores the two children that ExraLifeOnOff toggles, so its next call starts from the same
	/// state.
	/// </summary>
	public void ResetExtraLife(){
		ExtraLifeEfeect.transform.GetChild (0).GetChild (1).gameObject.SetActive (false);
		ExtraLifeCanvasObject.transform.GetChild (1).gameObject.SetActive (true);
	}

	/// <summary>
	/// Returns an ability slot to ready: full fill, clickable button and hidden effect. Flags such
	/// as shieldint are left alone; rexetvalues clears those.
	/// </summary>
	void ResetAbility(ref Image FillAmount, ref Button AbilityButton, ref GameObject Effect){
		FillAmount.fillAmount = 1f;
		AbilityButton.enabled = true;
		Effect.SetActive (false);
	}
	/// <summary>
	/// Clears the three ability flags only; speed, camera and effects keep their current state.
	/// </summary>
	public void rexetvalues(){
		shieldint = 0;
		sp.magnetbool = false;
		stoptimeint = 0;
	}
	/// <summary>
	/// The variants ending in 2 reset the endless-mode slots 3 to 5, and the others reset slots 0
	/// to 2, each with its matching effect.
	/// </summary>
	public void ResetShield1Ability2(){
		ResetAbility (ref AbilitiesFillAmount [3], ref AbilitiesButtons[3], ref BallEffects[0]);
	}
	public void ResetMagnet1Ability2(){
		ResetAbility (ref AbilitiesFillAmount [4], ref AbilitiesButtons[4], ref BallEffects[1]);
	}

	public void ResetStopTime1Ability2(){
		ResetAbility (ref AbilitiesFillAmount [5], ref AbilitiesButtons[5], ref BallEffects[2]);
	}

	public void ResetShield1Ability(){
		ResetAbility (ref AbilitiesFillAmount [0], ref AbilitiesButtons[0], ref BallEffects[0]);
	}
	public void ResetMagnet1Ability(){
		ResetAbility (ref AbilitiesFillAmount [1], ref AbilitiesButtons[1], ref BallEffects[1]);
	}

	public void ResetStopTime1Ability(){
		ResetAbility (ref AbilitiesFillAmount [2], ref AbilitiesButtons[2], ref BallEffects[2]);
	}

	/// <summary>
	/// Runs one use of an ability, from activation through reload. The fill shows remaining time
	/// over total time, so 2 s left of 8 s gives 0.25.
	/// </summary>
	IEnumerator AbilityPowerOn(int IndexOfAbility, float TimeAction, float ReloadTime, Image FillAmount,
		Button AbilityButton, GameObject Effect){
		CameraAudioScript.PlayAudioEffects (9);
		float fulltime = TimeAction;
		AbilityButton.enabled = false;
		// Only the stock-limited abilities 0 to 2 use up a stored charge through MainScript.
		if (IndexOfAbility < 3) {
			MainScript.MinusAmountOfAbilityFunction (ref IndexOfAbility);
		}
		if (IndexOfAbility == 0) {
			shieldint = 1;
		}
		if (IndexOfAbility == 1) {
			sp.magnetbool = true;
		}
		if (IndexOfAbility == 2) {
			// The flag must be set before StopTime runs, because StopTime reads it to decide to
			// slow down.
			stoptimeint = 1;
			StopTime ();
		}
		if (IndexOfAbility == 3) {
			shieldint = 1;
		}
		if (IndexOfAbility == 4) {
			sp.magnetbool = true;
		}
		if (IndexOfAbility == 5) {
			stoptimeint = 1;
			StopTime ();
		}
		Effect.SetActive (true);
		// When the remaining time reaches zero, the same pass clears the flag, hides the effect,
		// runs the reload loop and leaves with yield break, so the outer loop does not repeat.
		while (TimeAction >= 0f)
		{
			TimeAction -= Time.deltaTime;
			FillAmount.fillAmount = TimeAction / fulltime;	
			yield return null;
			if (TimeAction <= 0f) {
				Debug.Log ("timeoff");
				if (IndexOfAbility == 0) {
					shieldint = 0;
				}
				if (IndexOfAbility == 1) {
					sp.magnetbool = false;
				}
				if (IndexOfAbility == 2) {
					// Clearing the flag first makes StopTime take its restoring branch.
					stoptimeint = 0;
					StopTime ();
				}
				if (IndexOfAbility == 3) {
					shieldint = 0;
				}
				if (IndexOfAbility == 4) {
					sp.magnetbool = false;
				}
				if (IndexOfAbility == 5) {
					stoptimeint = 0;
					StopTime ();
				}
				Effect.SetActive (false);
				// Reload counts up from 0, so the fill grows from empty to full; with a 10 s
				// reload, 4 s in shows 0.4.
				TimeAction = 0f;
				while (TimeAction <= ReloadTime) {
					TimeAction += Time.deltaTime;
					FillAmount.fillAmount = TimeAction / ReloadTime;	
					yield return null;
				}
				if (TimeAction >= ReloadTime) {
					Debug.Log ("timeon");
					AbilityButton.enabled = true;
					// Plays the particle system on the button's child 1, child 0, as a ready
					// signal.
					AbilityButton.transform.GetChild (1).GetChild (0).gameObject.GetComponent<ParticleSystem> ().Play ();
					yield break;
				}

			}
		}
	}

	/// <summary>
	/// Endless-mode abilities take their own action and reload times from MainScript and use no
	/// stored count.
	/// </summary>
	public void ShieldAbilityPowerOnEndless(){
		StartCoroutine (AbilityPowerOn (3, MainScript.ShieldActionTime, MainScript.ShieldReloadTime,
			AbilitiesFillAmount [3], AbilitiesButtons [3], BallEffects [0]));
	}
	public void MagnetAbilityPowerOnEndless(){
		StartCoroutine (AbilityPowerOn (4, MainScript.MagnetActionTime, MainScript.MagnetReloadTime,
			AbilitiesFillAmount [4], AbilitiesButtons [4], BallEffects [1]));
	}
	public void StopTimeAbilityPowerOnEndless(){
		StartCoroutine (AbilityPowerOn (5, MainScript.StopTimeActionTime, MainScript.StopTimeReloadTime,
			AbilitiesFillAmount [5], AbilitiesButtons [5], BallEffects [2]));
	}


	public void ShieldAbilityPowerOn(){
		// If the stored count for this ability is zero, the call does nothing.
		if (PlayerPrefs.GetInt ("shields") != 0) {
			StartCoroutine (AbilityPowerOn (0, MainScript.StandartActionTimeAbility, MainScript.StandartReloadTimeAbility,
				AbilitiesFillAmount [0], AbilitiesButtons [0], BallEffects [0]));
		}
	}
	public void MagnetAbilityPowerOn(){
		if (PlayerPrefs.GetInt ("magnets") != 0) {
			StartCoroutine (AbilityPowerOn (1, MainScript.StandartActionTimeAbility, MainScript.StandartReloadTimeAbility,
				AbilitiesFillAmount [1], AbilitiesButtons [1], BallEffects [1]));
		}
	}
	public void StopTimeAbilityPowerOn(){
		if (PlayerPrefs.GetInt ("stoptimes") != 0) {
			StartCoroutine (AbilityPowerOn (2, MainScript.StandartActionTimeAbility, MainScript.StandartReloadTimeAbility,
				AbilitiesFillAmount [2], AbilitiesButtons [2], BallEffects [2]));
		}
	}

	/// <summary>
	/// When stoptimeint is 1, it halves MoveSpeed and sets the slowed camera offset and effect
	/// positions. Otherwise it computes MoveSpeed / 2 * 4, a net doubling; for example 10 becomes
	/// 5, and then 5 / 2 * 4 gives 10 again.
	/// </summary>
	public void StopTime(){
		if (stoptimeint == 1) {
			MoveSpeed /= 2;

			Camera.main.GetComponent<FollowCamera> ().offsetPosition = new Vector3 (0f, 6f, -8f);
			BallEffects [0].gameObject.transform.GetChild (0).gameObject.transform.localPosition = new Vector3 (0f, 1.96f, -5.4f);
			BallEffects [1].gameObject.transform.GetChild (0).gameObject.transform.localPosition = new Vector3 (0f, 1.75f, -4.77f);
		}
		else {
			MoveSpeed = MoveSpeed / 2 * 4;

			Camera.main.GetComponent<FollowCamera> ().offsetPosition = new Vector3 (0f, 5f, -2f);
			BallEffects [0].gameObject.transform.GetChild (0).gameObject.transform.localPosition = new Vector3 (0f, 1.53f, -5.4f);
			BallEffects [1].gameObject.transform.GetChild (0).gameObject.transform.localPosition = new Vector3 (0f, 1.28f, -4.77f);
		}
	}
	/// <summary>
	/// Restores the speed and camera offset captured in Start, and moves the effects back to the
	/// same positions as the non-slowed branch of StopTime.
	/// </summary>
	public void resetspeedfromstoptime(){
		MoveSpeed = setspeed;
		Camera.main.GetComponent<FollowCamera> ().offsetPosition = setcamerapos;
		BallEffects [0].gameObject.transform.GetChild (0).gameObject.transform.localPosition = new Vector3 (0f, 1.53f, -5.4f);
		BallEffects [1].gameObject.transform.GetChild (0).gameObject.transform.localPosition = new Vector3 (0f, 1.28f, -4.77f);
	}

	public void rel(){
		// Loads the scene at build index 0.
		Application.LoadLevel (0);
	}
	public void ChangeControl(){
		if (ControlGyroTapBool) {
			ControlGyroTapBool = false;
		} else {
			ControlGyroTapBool = true;
		}
	}

	void Update ()
	{
		// Forward motion is MoveSpeed times 0.5 in local space, so with MoveSpeed 10 the ball
		// covers 5 units a second.
		transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed * 0.5f);

		// Следим, чтобы мяч не выпал за границы;
		if (SystemInfo.deviceModel.Contains("Mac") || SystemInfo.deviceModel.Contains("Acer")) {
			// Если включен режим компьютера
			if (Input.GetKey (KeyCode.LeftArrow)) {
				// Проверка границ
				if (BallContainer.transform.localPosition.x > -4.5f) {
					BallContainer.Translate (Vector3.left * Time.deltaTime * MoveLeftRightSpeed);
				}
			}

			if (Input.GetKey (KeyCode.RightArrow)) {
				// Проверка границ
				if (BallContainer.transform.localPosition.x < 4.5f) {
					BallContainer.Translate (Vector3.right * Time.deltaTime * MoveLeftRightSpeed);
				}	
			}

			// A mouse press that is not over a UI element sets the jump flag; this branch uses the
			// event system's own check rather than IsPointerOverUIObject.
			if (Input.GetMouseButton (0) && EventSystem.current.IsPointerOverGameObject () == false) {
				Ball.GetComponent<Animator> ().SetBool ("jump", true);
			}
		} else {
			// Если включен режим телефона.
			if (ControlGyroTapBool) {
				Vector3 directionGyro = new Vector3 (Input.acceleration.x, 0f, 0f);
				// Tilt moves the ball only inside the band; once it is past an edge, the tilt, either
				// way, pushes it back towards the centre.
				if (BallContainer.transform.localPosition.x > -4.5f && BallContainer.transform.localPosition.x < 4.5f) {
					BallContainer.Translate (directionGyro * MoveLeftRightSpeed * Time.deltaTime);

				}
				if (BallContainer.transform.localPosition.x < -4.5f) {
					BallContainer.Translate (Vector3.right * Mathf.Abs (directionGyro.x) * MoveLeftRightSpeed * Time.deltaTime);
				}
				if (BallContainer.transform.localPosition.x > 4.5f) {
					BallContainer.Translate (Vector3.left * Mathf.Abs (directionGyro.x) * MoveLeftRightSpeed * Time.deltaTime);
				}
				if (Input.GetMouseButton (0) && IsPointerOverUIObject () == false) {
					Ball.GetComponent<Animator> ().SetBool ("jump", true);
				}
			} else {
				if (Input.GetMouseButton (0) && IsPointerOverUIObject () == false) {
					// The first touch's x against desiredWidth picks the zone. On a
					// 1080-pixel-wide screen, x below 360 steers left, 720 or more steers right,
					// and 360 to 719 jumps.
					Touch t = Input.touches [0];
					if (t.position.x < desiredWidth) {
						if (BallContainer.transform.localPosition.x > -4.5f) {
							BallContainer.Translate (Vector3.left * Time.deltaTime * MoveLeftRightSpeed);
							// Steering also spins the ball about z by 0.5 times MoveSpeed, with
							// opposite signs for the two sides.
							Ball.transform.Rotate(transform.rotation.x,transform.rotation.y, 0.5f*MoveSpeed);
						}
					}
					if (t.position.x >= 2 * desiredWidth) {
						if (BallContainer.transform.localPosition.x < 4.5f) {
							BallContainer.Translate (Vector3.right * Time.deltaTime * MoveLeftRightSpeed);
							Ball.transform.Rotate(transform.rotation.x,transform.rotation.y, -0.5f*MoveSpeed);
						}	
					}
					if (t.position.x >= desiredWidth) {
						if (t.position.x < 2 * desiredWidth) {
							Ball.GetComponent<Animator> ().SetBool ("jump", true);	
						}
					}
				}
				// Past either edge, the container eases back inward at 5 percent of the steering
				// speed, whether or not the screen is touched.
				if (BallContainer.transform.localPosition.x < -4.5f) {
					BallContainer.Translate (Vector3.right * MoveLeftRightSpeed * 0.05f * Time.deltaTime);
				}
				if (BallContainer.transform.localPosition.x > 4.5f) {
					BallContainer.Translate (Vector3.left * MoveLeftRightSpeed * 0.05f * Time.deltaTime);
				}
			
			}
		}
	}

	/// <summary>
	/// Returns true when any raycaster of the current event system hits something at the mouse
	/// position, meaning the press landed on UI.
	/// </summary>
	bool IsPointerOverUIObject() {
		PointerEventData eventDataCurrentPosition = new PointerEventData (EventSystem.current);

		eventDataCurrentPosition.position = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);

		List<RaycastResult> results = new List<RaycastResult> ();
		EventSystem.current.RaycastAll (eventDataCurrentPosition, results);
		return results.Count > 0;
	}
}
