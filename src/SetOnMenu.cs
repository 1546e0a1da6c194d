using UnityEngine;
using System.Collections;

public class SetOnMenu : MonoBehaviour {
	public GameObject BlurTexture; // все обекты с блюром
	public CanvasGroup MenuObject;// главное меню
	public EveryDayBonus EveryDayBonusScript; // на всякий случай
	public GameObject CanvasStartScreen;// объект отвечающий за UI начального экрана
	public bool starteverydaybonusbool;// для запуска анимации панельки EveryDayBonus
	public float speed; // для ускорения анимации
	public bool onmenuanim; // для старта анимации главного Меню
	public GameObject watcheffect; // объект для вращения иконриков
	public GameObject nextbuteffect; // объект звездочек у кнопки
	public GameObject goldmenu;// объект панельки  EveryDayBonus
	public Animator maincamera; // камера которая анимленно летит
	public CanvasGroup evdbcont; // для анимации EveryDayBonus
	void Update(){
		if (onmenuanim) {
			
			
			// CanvasGroup clamps alpha at 1, so this lets the check below match exactly.
			MenuObject.alpha += speed * Time.deltaTime;
		}
		if (MenuObject.alpha == 1) {
			watcheffect.SetActive (true);
			nextbuteffect.SetActive (true);
		}
		if (starteverydaybonusbool) {
			goldmenu.SetActive (true);
			// The bonus panel fades at double speed; with speed 1 it is fully shown after half a
			// second.
			evdbcont.alpha += speed*2 * Time.deltaTime;
		}
	}
	public void MenuOn(){
		BlurTexture.SetActive (false);

		onmenuanim = true;
		maincamera.SetBool ("camflymenu",true);
		StartCoroutine (OnEveryDayBonus());

	}
	void startanimevb(){
		starteverydaybonusbool = true;
	
	}

	IEnumerator OnEveryDayBonus(){
		yield return new WaitForSeconds (2);
		startanimevb ();
		yield return new WaitForSeconds (1);
		// Disabling stops Update, so both fades freeze here; the bonus panel only finishes within
		// this 1 s if speed is at least 0.5.
		GetComponent<SetOnMenu> ().enabled = false;
		CanvasStartScreen.SetActive (false);
	}
}
