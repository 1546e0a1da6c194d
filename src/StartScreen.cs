/*
 * Runs the splash screen. Players without BuyPackage_5 watch a progress image fill over MaxTime
 * seconds, then see an interstitial and scene 2 loads. Players with the package skip straight to
 * scene 2. NoAds, subscribed to the ad cross-click event, loads scene 2 early and sets
 * StartPurchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour {

    public GameObject FakeBlack;
    public float ActiveTime;
    public Image ProgressCount;
    public bool starttimer;
    public float MaxTime = 11f;

    void Awake()
    {
        // FakeBlack is shown only when the flag is 1; any other value except 0 leaves it as it is.
        if (PlayerPrefs.GetInt("BuyPackage_5") == 0)
        {
            FakeBlack.SetActive(false);
        }
        else
        if (PlayerPrefs.GetInt("BuyPackage_5") == 1)
        {
            FakeBlack.SetActive(true);
        }
    }

    public void Update()
    {
        if (starttimer)
        {
            ActiveTime += Time.deltaTime;
            // Percentage passes 1 after MaxTime and Lerp clamps, so with MaxTime 11 the bar is
            // half full at 5.5 s and full at 11 s.
            float Percentage = ActiveTime / MaxTime;
            ProgressCount.fillAmount = Mathf.Lerp(0, 1, Percentage);
        }

        if (ProgressCount.fillAmount >= 1)
        {
            AMEvents.Ad.Interstitial.Show();
            Application.LoadLevel(2);
            // Unsubscribing keeps NoAds from being invoked after this scene is left.
            AMEvents.Ad.CrossClicked -= NoAds;
        }
    }

    void Start()
    {
        
       // StartPurchase is reset on each launch; only NoAds sets it to 1.
       PlayerPrefs.SetInt("StartPurchase", 0);
       if (PlayerPrefs.GetInt("BuyPackage_5") == 1)
       {
            Application.LoadLevel(2);
       }
       else
       {
                starttimer = true;
       }
        AMEvents.Ad.EnableCross(false);
        AMEvents.Ad.CrossClicked += NoAds;
    }

    public void NoAds()
    {
        PlayerPrefs.SetInt("StartPurchase", 1);
        Application.LoadLevel(2);
        AMEvents.Ad.CrossClicked -= NoAds;
    }

}
