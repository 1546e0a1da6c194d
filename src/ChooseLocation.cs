/*
 * Drives the location menu. The arrow buttons cycle a static index through locations 0, 1 and 2,
 * and each step recolours the materials, fog and camera background and updates the animator,
 * title, icon and stored best distance. It then shows either Next or a Buy button, depending on a
 * PlayerPrefs purchase flag. Start parses the hex strings in blue, yellow and fiolet into the
 * matching Color arrays. BuyLocation spends gold through MainScriptUpgradeChooseBall. ToChooseBall
 * and ToChooseLocation swap between this menu and the ball menu, and inchooselocationmenu records
 * which one is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ChooseLocation : MonoBehaviour {

    /// <summary>
    /// Static, so other scripts can read it; the arrow handlers keep it in 0..2, and 0 is the
    /// location that needs no purchase.
    /// </summary>
    public static int indexlocation;
    public Animator LocationsAnimator;
    public Text NameLocationLabel;
    public GameObject CanvasMenu;
    public GameObject CanvasChooseBall;
    public GameObject BlurTexture;
    public MainScriptUpgradeChooseBall MainScript;
    public GameObject build1loc, build2loc;
    /// <summary>
    /// Hold the most recent instances that ccc created under build1loc and build2loc.
    /// </summary>
    GameObject b1loc, b2loc;

    public GameObject NextButton;
    public GameObject BuyNextButton;
    /// <summary>
    /// Holds prices for locations 1 and 2 at indexes 0 and 1; location 0 has no entry, hence the
    /// index - 1 lookups.
    /// </summary>
    public int[] PricesForLocations;
    public Text PricesForLocationsText;

    public GameObject CameraAudio;
    AudioPlayScript CameraAudioScript;

    public GameObject goldddd;

    public string[] blue;
    public string[] yellow;
    public string[] fiolet;

    public Color[] bluec;
    public Color[] yellowc;
    public Color[] fioletc;

    /// <summary>
    /// Output slot for HexFunctionForMenu; CreateColors copies it out right after each parse.
    /// </summary>
    Color colorset;

    public Material lightlinemat;
    public Material objectmazemat;
    public Material skyboxmat;


    public Sprite[] immmainicon;
    public Image mainicon;
    /// <summary>
    /// Fraction of the remaining colour gap, per second, that the background fade covers.
    /// </summary>
    public float step = 0.1f;

    public Text BestDistanceLabel;

    public static bool inchooselocationmenu = true;

    /// <summary>
    /// Each frame it moves fog and background a fraction step * deltaTime toward c; with step 0.1
    /// at 60 fps that is about 0.17% of the remaining gap, so the colours ease in. The loop runs
    /// until the background compares equal to c, and the arrow handlers stop it with
    /// StopAllCoroutines before starting a new fade.
    /// </summary>
    IEnumerator ChangeColorPlayButton(Color c)
    {
        while (Camera.main.backgroundColor != c)
        {
            RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, c, step * Time.deltaTime);
            Camera.main.backgroundColor = Color.Lerp(Camera.main.backgroundColor, c, step * Time.deltaTime);
            yield return 0;
        }
    }

    /// <summary>
    /// Material colours change at once; only the fog and background fade, through the coroutine.
    /// </summary>
    public void ChangeColorForLocation(Color c0, Color c1, Color c2, Color c3)
    {
        lightlinemat.SetColor("_Color", c0);
        objectmazemat.SetColor("_Color", c1);
        StartCoroutine(ChangeColorPlayButton(c2));
    }

    void HexFunctionForMenu(string hexcolor)
    {
        ColorUtility.TryParseHtmlString(hexcolor, out colorset);
    }

    /// <summary>
    /// Writes each parsed colour into bluec, yellowc or fioletc at the same index, so each Color
    /// array needs at least as many slots as its string array, and at least four, because the
    /// location handlers read indexes 0 to 3.
    /// </summary>
    void CreateColors()
    {
        for (int i = 0; i < blue.Length; i++)
        {
            HexFunctionForMenu(blue[i]);
            bluec[i] = colorset;
        }

        for (int i = 0; i < yellow.Length; i++)
        {
            HexFunctionForMenu(yellow[i]);
            yellowc[i] = colorset;
        }

        for (int i = 0; i < fiolet.Length; i++)
        {
            HexFunctionForMenu(fiolet[i]);
            fioletc[i] = colorset;
        }
    }

	void Start () 
    {
        // The colours must exist before the first ChangeColorForLocation reads them.
        CreateColors();
        // Start always applies the colours and icon of location 0, and the index starts there too.
        indexlocation = 0;
        ChangeColorForLocation(bluec[0], bluec[1], bluec[2], bluec[3]);
        // The arrow and menu handlers use this cached script, so they depend on Start having run.
        CameraAudioScript = CameraAudio.GetComponent<AudioPlayScript>();
        mainicon.sprite = immmainicon[0];
    }

    public void RightArrowChooseLocation()
    {
        // While CorrectChooseLocation.correctchooselocbool is true, arrow presses do nothing.
        if(!CorrectChooseLocation.correctchooselocbool)
        {
          // Stops the running colour fade, and any pending Buy button reset, so the new fade does
          // not compete with the old one.
          StopAllCoroutines();
          AMEvents.Ad.Interstitial.Show();
          CameraAudioScript.PlayAudioEffects(2);

          // Steps 0 to 1 to 2; from 2 it reaches 3, which case 3 wraps back to 0.
          indexlocation++;
          switch (indexlocation)
          {
              case 3:
                  indexlocation = 0;
                  ChangeColorForLocation(bluec[0], bluec[1], bluec[2], bluec[3]);
                  LocationsAnimator.SetInteger("locationint", 0);
                  NameLocationLabel.text = "Neon Skyscrapers";
                  mainicon.sprite = immmainicon[0];
                  // Location 0's record key has no numeric suffix, unlike bestrecord1 and
                  // bestrecord2.
                  BestDistanceLabel.text = PlayerPrefs.GetFloat("bestrecord").ToString();
                  break;
              case 1:
                    ChangeColorForLocation(yellowc[0], yellowc[1], yellowc[2], yellowc[3]);
                    LocationsAnimator.SetInteger("locationint", 1);
                    NameLocationLabel.text = "Wandering Moons";
                    mainicon.sprite = immmainicon[1];
                    BestDistanceLabel.text = PlayerPrefs.GetFloat("bestrecord1").ToString();
                    break;
              case 2:
                    ChangeColorForLocation(fioletc[0], fioletc[1], fioletc[2], fioletc[3]);
                    LocationsAnimator.SetInteger("locationint", 2);
                    NameLocationLabel.text = "Alien Forest";
                    mainicon.sprite = immmainicon[2];
                    BestDistanceLabel.text = PlayerPrefs.GetFloat("bestrecord2").ToString();
                    break;
          }
          // Price text is refreshed only for locations 1 and 2; at 0 it keeps its last value while
          // DetectOpenLocations hides the Buy button.
          DetectLocationsPrices();
          DetectOpenLocations();
        }
    }

    public void LeftArrowChooseLocation()
    {
        if(!CorrectChooseLocation.correctchooselocbool)
        { 
            StopAllCoroutines();
            AMEvents.Ad.Interstitial.Show();
            CameraAudioScript.PlayAudioEffects(2);

            indexlocation--;
            // Wraps below 0 to 2, so going left from location 0 lands on location 2.
            if (indexlocation < 0) { indexlocation = 2; }

            switch (indexlocation)
            {
                    case 2:
                        ChangeColorForLocation(fioletc[0], fioletc[1], fioletc[2], fioletc[3]);
                        LocationsAnimator.SetInteger("locationint", 2);
                        NameLocationLabel.text = "Alien Forest";
                        mainicon.sprite = immmainicon[2];
                        BestDistanceLabel.text = PlayerPrefs.GetFloat("bestrecord2").ToString();
                        break;
                    case 1:
                        BestDistanceLabel.text = PlayerPrefs.GetFloat("bestrecord1").ToString();
                        mainicon.sprite = immmainicon[1]; ChangeColorForLocation(yellowc[0], yellowc[1], yellowc[2], yellowc[3]);
                        LocationsAnimator.SetInteger("locationint", 1);
                        NameLocationLabel.text = "Wandering Moons";
                        break;
                    case 0:
                        BestDistanceLabel.text = PlayerPrefs.GetFloat("bestrecord").ToString();
                        mainicon.sprite = immmainicon[0];
                        ChangeColorForLocation(bluec[0], bluec[1], bluec[2], bluec[3]);
                        LocationsAnimator.SetInteger("locationint", 0);
                        NameLocationLabel.text = "Neon Skyscrapers";
                        break;
            }

            DetectLocationsPrices();
            DetectOpenLocations();
        }
    }

    /// <summary>
    /// Location 0 is always open; locations 1 and 2 check the purchase flags sphereloc and
    /// triangleloc.
    /// </summary>
    public void DetectOpenLocations()
    {
        switch (indexlocation)
        {
            case 0:
                    BuyNextButton.SetActive(false);
                    NextButton.SetActive(true);
                    break;
            case 1:
                    GetLocationBuy("sphereloc");
                    break;
            case 2:
                    GetLocationBuy("triangleloc");
                    break;
        }
    }

    void GetLocationBuy(string PlayerPrefsBuyLocation)
    {
        // GetInt returns 0 for a missing key, so a location that was never bought shows the Buy
        // button.
        if (PlayerPrefs.GetInt(PlayerPrefsBuyLocation) == 1)
        { BuyNextButton.SetActive(false); NextButton.SetActive(true); }
        else
        {
            // Re-enables the Button component, which BuyLocation disables after a purchase.
            BuyNextButton.GetComponent<Button>().enabled = true;
            BuyNextButton.SetActive(true);
            NextButton.SetActive(false);
        }
    }

    void DetectLocationsPrices()
    {
        switch (indexlocation)
        {
            case 1:
                // indexlocation - 1 maps location 1 to price 0 and location 2 to price 1.
                PricesForLocationsText.text = PricesForLocations[indexlocation - 1].ToString();
                break;
            case 2:
                PricesForLocationsText.text = PricesForLocations[indexlocation - 1].ToString();
                break;
        }
    }

    public void BuyLocation()
    {
        // The Buy button that calls this is shown by DetectOpenLocations only for locations 1 and
        // 2, which keeps the index - 1 lookup in range. If CheckMoneyCount refuses the price, the
        // shop opens instead.
        if (MainScript.CheckMoneyCount(PricesForLocations[indexlocation - 1]))
        {
            switch (indexlocation)
            { 
                case 1:
                    PlayerPrefs.SetInt("sphereloc", 1);
                    break;
                case 2:
                    PlayerPrefs.SetInt("triangleloc", 1);
                    break;
            }
            // The flag is saved before gold is taken, and the Button is disabled so a second tap
            // cannot buy again during the one-second confirmation.
            BuyNextButton.GetComponent<Button>().enabled = false;
            MainScript.GoldMinus(PricesForLocations[indexlocation - 1]);
            // Children 2 and 3 of the Buy button swap to show the bought state;
            // SetFalseBuyBallButton swaps them back.
            BuyNextButton.transform.GetChild(2).gameObject.SetActive(false);
            BuyNextButton.transform.GetChild(3).gameObject.SetActive(true);
            StartCoroutine(SetFalseBuyBallButton());
        }
        else
        { MainScript.ShopOpenClose(); }
  
    }

    IEnumerator SetFalseBuyBallButton()
    {
        // After one second it hides Buy, shows Next and restores the child states for the next
        // time the Buy button appears.
        yield return new WaitForSeconds(1);
        BuyNextButton.SetActive(false);
        NextButton.SetActive(true);
        BuyNextButton.transform.GetChild(2).gameObject.SetActive(true);
        BuyNextButton.transform.GetChild(3).gameObject.SetActive(false);

    }


    /// <summary>
    /// Instantiates two copies of the current location's prefab from Resources, parents them to
    /// build1loc and build2loc and centres them there; an index outside 0..2 creates nothing.
    /// </summary>
    public void ccc()
    {
        switch (indexlocation)
        {
            case 0:
                b1loc = Instantiate(Resources.Load("CubeLocation")) as GameObject;
                b1loc.transform.SetParent(build1loc.transform);
                b1loc.transform.localPosition = Vector3.zero;

                b2loc = Instantiate(Resources.Load("CubeLocation")) as GameObject;
                b2loc.transform.SetParent(build2loc.transform);
                b2loc.transform.localPosition = Vector3.zero;
                break;
            case 1:
                b1loc = Instantiate(Resources.Load("SphereLocation")) as GameObject;
                b1loc.transform.SetParent(build1loc.transform);
                b1loc.transform.localPosition = Vector3.zero;

                b2loc = Instantiate(Resources.Load("SphereLocation")) as GameObject;
                b2loc.transform.SetParent(build2loc.transform);
                b2loc.transform.localPosition = Vector3.zero;

                break;
            case 2:
                b1loc = Instantiate(Resources.Load("TriangleLocation")) as GameObject;
                b1loc.transform.SetParent(build1loc.transform);
                b1loc.transform.localPosition = Vector3.zero;

                b2loc = Instantiate(Resources.Load("TriangleLocation")) as GameObject;
                b2loc.transform.SetParent(build2loc.transform);
                b2loc.transform.localPosition = Vector3.zero;
                break;
        }
    }

    public void ToChooseBall()
    {
        // Stores the animator's location value, which the arrow handlers keep equal to
        // indexlocation.
        MainScript.correctlocchoose = LocationsAnimator.GetInteger("locationint");
        StopAllCoroutines();
        goldddd.SetActive(false);
        AMEvents.Ad.Interstitial.Show();
        AMEvents.Ad.Banner.SetBannerVisible(false);

        CameraAudioScript.PlayAudioEffects(3);

        // Other code reads this flag to know the location menu is hidden.
        inchooselocationmenu = false;
        BlurTexture.SetActive(true);
        CanvasMenu.SetActive(false);

        LocationsAnimator.SetInteger("baseballint", 1);
        CanvasChooseBall.SetActive(true);
    }

    public void ToChooseLocation()
    {
        StopAllCoroutines();
        // The banner returns unless BuyPackage_5 is 1.
        if (PlayerPrefs.GetInt("BuyPackage_5") != 1) AMEvents.Ad.Banner.SetBannerVisible(true);
        goldddd.SetActive(true);
        inchooselocationmenu = true;
        BlurTexture.SetActive(false);
        LocationsAnimator.SetInteger("baseballint", 0);
        CanvasChooseBall.SetActive(false);
        CanvasMenu.SetActive(true);
        // Resets the camera animator's fly flag, then asks Unity to free loaded assets that
        // nothing references.
        Camera.main.GetComponent<Animator>().SetBool("camflymenu",false);
        Resources.UnloadUnusedAssets();
    }
}
