/*
 * Gives gold for watching a rewarded video and hides the offer after five rewards on one calendar
 * day. A static success event from AMEvents pays goldbonusforads through MainScript, counts
 * today's rewards and saves the count and date in PlayerPrefs. Start reads them back to show or
 * hide the button. LateUpdate keeps the button clickable only while a video is ready.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WatchADSforGold : MonoBehaviour
{
    public GameObject CanvasMenu, BlurTexture;
    public int goldbonusforads;
    public Text goldbonusforadsText;
    public MainScriptUpgradeChooseBall MainScript;
    public GameObject WatchADSforGoldButton;
    public GameObject LoadBlack;
    public GameObject CanvasGold;
    public GameObject WatchADSBEffect;
    private DateTime DayTodayDateTime;
    public int dailycount;
    public EveryDayBonus evb;
    public Animator GoldAnim;
    private void LateUpdate()
    {
        // Checked every frame, so the button and its effect follow ad readiness as it changes.
        if (AMEvents.Ad.RewardedVideo.IsReady())
        {
            WatchADSforGoldButton.GetComponent<Button>().interactable = true;
            WatchADSBEffect.SetActive(true);
        }
        else
        {
             WatchADSforGoldButton.GetComponent<Button>().interactable = false;
            WatchADSBEffect.SetActive(false);
        }
            
    }


    void Start()
    {
        // Removing the handler before adding it keeps this instance from being registered twice on
        // the static event.
        AMEvents.Ad.RewardedVideo.Success -= SuccessRewardVideo;
        AMEvents.Ad.RewardedVideo.Success += SuccessRewardVideo;
        goldbonusforadsText.text = goldbonusforads.ToString();
        // "firstddd" becomes 1 only after the first reward of a day (case 1 below). Until then no
        // saved state is read, and the button keeps its scene state.
        if (PlayerPrefs.GetInt("firstddd")!=0)
        { 
             dailycount = PlayerPrefs.GetInt("day");
            // The date was saved as a long date string, so only the calendar day survives, and the
            // check below compares day, month and year.
            DayTodayDateTime = DateTime.Parse(PlayerPrefs.GetString("DayTodayDateTime"));
            Debug.Log(DayTodayDateTime);
         if (DateTime.Now.Day == DayTodayDateTime.Day  && DateTime.Now.Month == DayTodayDateTime.Month &&DateTime.Now.Year == DayTodayDateTime.Year)
            {
                // Counts 0 to 4 show the button and 5 hides it. Any other count matches no case
                // and leaves the button as it is.
                switch (dailycount)
                {
                case 0:
                    WatchADSforGoldButton.SetActive(true);
                        break; 
                case 1:
                    WatchADSforGoldButton.SetActive(true);
                        break; 
                case 2:
                    WatchADSforGoldButton.SetActive(true);
                        break; 
                case 3:
                    WatchADSforGoldButton.SetActive(true);
                        break; 
                case 4:
                    WatchADSforGoldButton.SetActive(true);
                        break; 
                case 5:
                   WatchADSforGoldButton.SetActive(false);
                break; 
            }
            }
            else
            {
            // A new day resets the count to zero and stamps today's date.
            dailycount = 0;
            PlayerPrefs.SetInt("day",dailycount);
            DayTodayDateTime = DateTime.Now;
            PlayerPrefs.SetString("DayTodayDateTime",DayTodayDateTime.ToLongDateString());
           Debug.Log( DayTodayDateTime.ToLongDateString()  );
           WatchADSforGoldButton.SetActive(true);

            }
         
        }
                     
    }
     
    /// <summary>
    /// A scene load destroys this script, so its handler leaves the static event with it; a
    /// destroyed copy would otherwise pay every later reward again.
    /// </summary>
    void OnDestroy()
    {
        AMEvents.Ad.RewardedVideo.Success -= SuccessRewardVideo;
    }

    public void DetectCountWatchADS()
    {
        AMEvents.Ad.RewardedVideo.Show();
    }

    public void SuccessRewardVideo(int coins)
    {
          MainScript.GoldPlus(goldbonusforads);
            // Counts rewards for today. The fifth hides the button and returns to the menu canvas.
            dailycount++;
            GoldAnim.SetBool("settrue",true);
            switch (dailycount)
            {
                case 1:
                    PlayerPrefs.SetInt("firstddd",1);
                    break;
                    
                    case 2:
                   
                        break;
                        
                    case 3:
                    
                        break;
                        
                    case 4:
                    
                        break;
                        
                    case 5:
                    WatchADSforGoldButton.SetActive(false);
                    CanvasMenu.SetActive(true);
                    BlurTexture.SetActive(false);
                    break;
            
            }
            
            
            // Saved after every reward, so Start can compare the date on the next launch.
            PlayerPrefs.SetInt("day",dailycount);
            DayTodayDateTime = DateTime.Now;
            PlayerPrefs.SetString("DayTodayDateTime",DayTodayDateTime.ToLongDateString());
            
    }
    
}
