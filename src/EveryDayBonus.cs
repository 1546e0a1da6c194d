using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Five-day coin streak: a day counts only if the last claim was exactly the previous calendar day,
/// otherwise the streak restarts at day 0.
/// </summary>
public class EveryDayBonus : MonoBehaviour {

	public static DateTime LastBonusDateTime = DateTime.MinValue;
	public static DateTime NowBonusDateTime;
	public GameObject CanvasEveryDayBonus;
	public GameObject TakeButton;
	public GameObject CanvasMenu;
	public GameObject BlurTexture;

	public int[] GoldBonus5days;// количество бонуса в данный день
	public GameObject[] DaysContainers;// объекты, отображающие наличие монет

	public int daycount;//int из префов - запоминает день, когда игрок взял кнопку

	public MainScriptUpgradeChooseBall MainScript;//Скрипт магазина

	public Text[] GoldBonus5daysText;

	public Animator GoldAnim;
	public static WorldTime worldTime;
	public Shop ShopScript;

	private string urltime = "http://worldclockapi.com/api/json/utc/now";
	void Start () {//вызывается при каждом входе в меню
		SetGoldBonus5daysPrices ();
		StartCoroutine (Load ());
	}

	public void SetGoldBonus5daysPrices(){
		for (int i = 0; i < GoldBonus5daysText.Length; i++) {
			GoldBonus5daysText [i].text = GoldBonus5days [i].ToString ();
		}
	}
	IEnumerator Load(){

		daycount = PlayerPrefs.GetInt ("DaysCount");

		// A stored count of zero means a new or reset streak, so the panel opens at the first slot;
		// after the fifth day's claim it waits for the next day like any other.
		if (daycount == 0 && PlayerPrefs.GetString ("LastBonusDateTime") != DateTime.Now.ToLongDateString ()) {
			TakeButton.transform.localPosition = new Vector3 (-505f, -142f, 0f);
			CanvasMenu.SetActive (false);
			BlurTexture.SetActive (true);
			CanvasEveryDayBonus.SetActive (true);
		} else {//появляется canvas-окно на старте игры(точнее когда мы заходим в меню), метод работает

			// Network time is used when there is a connection, otherwise the device clock.
			yield return StartCoroutine (ShopScript.ProcessCheckInternetConnection());
			if (ShopScript.isConnected) {
				yield return StartCoroutine (ParseURL ());
				NowBonusDateTime = worldTime.datatime;
			} else {
				NowBonusDateTime = System.DateTime.Now;
			}

			// The stored value is the date only, written with ToLongDateString in Save, so only
			// day, month and year are compared. With no date saved it is MinValue, an older claim.
			DateTime.TryParse (PlayerPrefs.GetString ("LastBonusDateTime"), out LastBonusDateTime);

			// A claim made yesterday continues the streak; the button moves to slot daycount and
			// the days already claimed are marked.
			if (NowBonusDateTime.AddDays (-1).Day == LastBonusDateTime.Day &&
				NowBonusDateTime.AddDays (-1).Month == LastBonusDateTime.Month &&
				NowBonusDateTime.AddDays (-1).Year == LastBonusDateTime.Year) {
				switch (daycount) {
				case 1:
					TakeButton.transform.localPosition = new Vector3 (-247f, -142f, 0f); 
					break;
				case 2:
					TakeButton.transform.localPosition = new Vector3 (0f, -142f, 0f);
					break;
				case 3:
					TakeButton.transform.localPosition = new Vector3 (252f, -142f, 0f); 
					break;
				case 4:
					TakeButton.transform.localPosition = new Vector3 (500f, -142f, 0f);
					break;
				}
				for (int i = 0; i < daycount; i++) {
					DaysContainers [i].transform.GetChild (3).gameObject.SetActive (true);

				}
				CanvasMenu.SetActive (false);
				BlurTexture.SetActive (true);
				CanvasEveryDayBonus.SetActive (true);
				yield break;//если сегодня - не первы день бонусов, то прерываем метод

			} 


			// A claim today hides the panel; any older claim resets to day 0 and saves the count right
			// away, keeping the old date so that the panel opens again until the bonus is taken.
			if (NowBonusDateTime.Day == LastBonusDateTime.Day && NowBonusDateTime.Month == LastBonusDateTime.Month &&
				NowBonusDateTime.Year == LastBonusDateTime.Year) {
				CanvasEveryDayBonus.SetActive (false);//если сегодня уже взяли, то canvas отключается, метод завершется
			} else {
				daycount = 0;
				TakeButton.transform.localPosition = new Vector3 (-505f, -142f, 0f);
				CanvasMenu.SetActive (false);
				BlurTexture.SetActive (true);
				CanvasEveryDayBonus.SetActive (true);
			    PlayerPrefs.SetInt ("DaysCount", daycount);
			}

		}

	}

	public IEnumerator ParseURL()
	{
		// WaitForRequest fills worldTime, and GetDateTime then parses it; without an answer the
		// device clock stands in, as it does with no connection.
		WWW www = new WWW( urltime );
		yield return StartCoroutine(WaitForRequest(www));
		if (www.error == null) {
			worldTime.GetDateTime();
		} else {
			worldTime = new WorldTime { datatime = DateTime.Now };
		}
	}

	public IEnumerator WaitForRequest( WWW www )
	{
		yield return www;

		// check for errors
		if (www.error == null)
		{
			worldTime = JsonUtility.FromJson<WorldTime>(www.text);
		}
	}

public class WorldTime
	{
		public string currentDateTime;
		public DateTime datatime;
		public void GetDateTime()
		{
			string[] parse = currentDateTime.Split('T');
			// Only the date part before 'T' is kept; "2020-01-31T..." becomes the 31st of January
			// 2020 at midnight.
			datatime = DateTime.ParseExact(parse[0].Replace('-', '/'), "yyyy/MM/dd", null);
		}
	}


	public void TakeDailyBonus(){
		TakeButton.SetActive (false);
		// daycount goes from 0 to 4 and indexes both the bonus array and the day containers, so
		// each of them needs at least five entries.
		MainScript.GoldPlus (GoldBonus5days [daycount]);
		DaysContainers [daycount].transform.GetChild (3).gameObject.SetActive (true);
		switch (daycount) {
		case 0:
			daycount++; 
			break;
		case 1:
			daycount++; 
			break;
		case 2:
			daycount++; 
			break;
		case 3:
			daycount++; 
			break;
		case 4:
			// After the fifth day the cycle wraps to day 0.
			daycount = 0; 
			break;
		}
		StartCoroutine(Save());
		GoldAnim.SetBool ("settrue", true);
		StartCoroutine (SetFalseCanvas ());
	}

	IEnumerator Save()
	{
		// The count is written before the date lookup, so it is kept even when the coroutine stops
		// partway.
		PlayerPrefs.SetInt ("DaysCount", daycount);
		
		yield return StartCoroutine (ShopScript.ProcessCheckInternetConnection());

		if (ShopScript.isConnected) {
			yield return StartCoroutine (ParseURL ());
			LastBonusDateTime = worldTime.datatime;
			Debug.Log ("date from internet");
		} else {
			LastBonusDateTime = System.DateTime.Now;
			Debug.Log ("date from system");

		}
		PlayerPrefs.SetString("LastBonusDateTime",  LastBonusDateTime.ToLongDateString());
	}

	IEnumerator SetFalseCanvas(){
		yield return new WaitForSeconds (0.1f);
		// The banner is shown again unless package 5 has been bought.
		if (PlayerPrefs.GetInt ("BuyPackage_5") != 1) {
			AMEvents.Ad.Banner.SetBannerVisible (true);
		}
	
		yield return new WaitForSeconds (2f);
		CanvasEveryDayBonus.SetActive (false);
		BlurTexture.SetActive (false);
		CanvasMenu.SetActive (true);
	}

}
