/*
 * Runs an in-app shop on Unity IAP with five consumable gold packs and one non-consumable
 * ad-removal product, shown on the BoxPurch buttons. A buy goes from Buy to the Buying coroutine,
 * which waits on a web request that sets isConnected before asking the store controller for the
 * product at that index. ProcessPurchase stores the bought index as a "BuyPackage_i" PlayerPrefs
 * flag, and CheckPurchase turns each flag into gold with a short button effect or, for index 5, a
 * lasting unlocked state. LoadBlack covers the shop while a buy is pending.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Shop : MonoBehaviour, IStoreListener
{
    private IAppleExtensions m_AppleExtensions;
    /// <summary>
    /// Set true after InitiatePurchase and cleared again by ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    private bool m_PurchaseInProgress;
    private Selectable m_InteractableSelectable;
    private int m_SelectedItemIndex = -1;

    public delegate void ContainerUnlock();

    /// <summary>
    /// Static, so every Shop shares one controller; it stays null until OnInitialized runs.
    /// </summary>
    public static IStoreController m_Controller = null;

    /// <summary>
    /// Update and Buying test this before they touch m_Controller; OnInitializeFailed sets it back
    /// to false.
    /// </summary>
    public static bool isInitialized;

    /// <summary>
    /// When ticked in the inspector, Awake wipes all PlayerPrefs, including the saved ad-removal
    /// flag, before the store starts.
    /// </summary>
    public bool ClearKey = false;

    /// <summary>
    /// Static hooks; each ThisInitialization call adds this instance's Buy and RestorePurchase to
    /// them.
    /// </summary>
    public static System.Action<int> OnBuy;
    public static System.Action OnRestore;
    /// <summary>
    /// Raised once after every purchase that ProcessPurchase handles, whatever the product.
    /// </summary>
    public static event ContainerUnlock UnlockContent;

    /// <summary>
    /// Written only by WaitForRequest: true when the last check request returned without an error.
    /// </summary>
    public bool isConnected = false;

    /// <summary>
    /// Indexed like the products, 0 to 5; child 0 holds the price text, and children 1 and 2 are
    /// the bought-state visuals.
    /// </summary>
    public GameObject[] BoxPurch;
    public GameObject NoWiFi;
    public GameObject LoadBlack;

    /// <summary>
    /// Gold granted per pack: BuyDone adds ShopPacksPrices[i] and SetShopPacksPrices shows the same
    /// numbers, so it needs at least as many entries as ShopPacksPricesText.
    /// </summary>
    public int[] ShopPacksPrices;
    public Text[] ShopPacksPricesText;

    public MainScriptUpgradeChooseBall MainScript;
    public ChooseLocation chooselocscript;

    public Animator GoldAnim;

    private void Awake()
    {
        AMEvents.Ad.EnableCross(false);
        // Removing first keeps at most one copy of this handler on the cross-click event.
        AMEvents.Ad.CrossClicked -= BuyNoAds;
        AMEvents.Ad.CrossClicked += BuyNoAds;

        if (ClearKey)
        {
            PlayerPrefs.DeleteAll();
        }

        ThisInitialization();

        // Ad removal is saved as "BuyPackage_5" and never reset by CheckPurchase, so the bought
        // look and the banner removal are reapplied at each start.
        if (PlayerPrefs.GetInt("BuyPackage_5") == 1)
        {
            BoxPurch[5].GetComponent<Button>().enabled = false;
            BoxPurch[5].transform.GetChild(0).gameObject.SetActive(false);
            BoxPurch[5].transform.GetChild(1).gameObject.SetActive(true);
            BoxPurch[5].transform.GetChild(2).gameObject.SetActive(true);
            AMEvents.Ad.Banner.DisableAd();
            LoadBlack.SetActive(false);
        }
    }

    private void Start()
    {
        SetShopPacksPrices();
    }

    // The cross's handler leaves with this script, so a destroyed copy does not buy as well.
    private void OnDestroy()
    {
        AMEvents.Ad.CrossClicked -= BuyNoAds;
    }

    public void SetShopPacksPrices()
    {
        for (int i = 0; i < ShopPacksPricesText.Length; i++)
        {
            ShopPacksPricesText[i].text = ShopPacksPrices[i].ToString();
        }
    }

    private void ThisInitialization()
    {
        OnBuy += Buy;
        OnRestore += RestorePurchase;

        var module = StandardPurchasingModule.Instance();

        // Only affects the fake store that stands in when no real store is present, as in the
        // editor.
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

        var builder = ConfigurationBuilder.Instance(module);

        // Buy, Update and ProcessPurchase treat positions in m_Controller.products.all as the
        // numbers 0 to 5, matching BoxPurch and the BuyPackage_ keys.
        builder.AddProduct("Small Pack", ProductType.Consumable, new IDs
        {
            { "small", GooglePlay.Name }
        });

        builder.AddProduct("Average Pack", ProductType.Consumable, new IDs
        {
            { "average", GooglePlay.Name }
        });

        builder.AddProduct("Large Pack", ProductType.Consumable, new IDs
        {
            { "large", GooglePlay.Name }
        });

        builder.AddProduct("Very Large Pack", ProductType.Consumable, new IDs
        {
            { "very_large", GooglePlay.Name }
        });

        builder.AddProduct("Mega Pack", ProductType.Consumable, new IDs
        {
            { "mega", GooglePlay.Name }
        });

        builder.AddProduct("No Ads", ProductType.NonConsumable, new IDs
        {
            { "no_ads", GooglePlay.Name }
        });

        // Initialization finishes later through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Once the store is ready, each frame copies the store's localized price into child 0 of each
    /// BoxPurch button.
    /// </summary>
    private void Update()
    {
        if (isInitialized)
        {
            for (int i = 0; i < BoxPurch.Length; i++)
            {
                BoxPurch[i].transform.GetChild(0).GetComponent<Text>().text = m_Controller.products.all[i].metadata.localizedPriceString;
            }
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_Controller = controller;
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        isInitialized = true;

        // A saved "StartPurchase" request replays the ad-removal buy once the store is ready, then
        // is cleared so it runs only once.
        if (PlayerPrefs.GetInt("StartPurchase") == 1)
        {
            BuyNoAds2();
            PlayerPrefs.SetInt("StartPurchase", 0);
        }
    }

    public void BuyPackage_0()
    {
        Buy(0);
    }
    public void BuyPackage_1()
    {
        Buy(1);
    }
    public void BuyPackage_2()
    {
        Buy(2);
    }
    public void BuyPackage_3()
    {
        Buy(3);
    }
    public void BuyPackage_4()
    {
        Buy(4);
    }
    /// <summary>
    /// Also the handler for the ad cross click; it closes the shop through MainScript before buying
    /// product 5.
    /// </summary>
    public void BuyNoAds()
    {
        MainScript.ShopOpenClose();
        Buy(5);
    }
    /// <summary>
    /// Buys ad removal without toggling the shop; OnInitialized calls this one.
    /// </summary>
    public void BuyNoAds2()
    {
        Buy(5);
    }

    /// <summary>
    /// idPurchase:
    /// 0 = BuyPackage_0
    /// 1 = BuyPackage_1
    /// 2 = BuyPackage_2
    /// 3 = BuyPackage_3
    /// 4 = BuyPackage_4
    /// 5 = BuyNoAds
    /// </summary>
    public void Buy(int idPurchase)
    {
        // The overlay goes up at once, before the connection check ends.
        LoadBlack.SetActive(true);
        StartCoroutine(Buying(idPurchase));
    }

    IEnumerator Buying(int id)
    {
        // Waiting here lets isConnected reflect this check rather than an earlier one.
        yield return StartCoroutine(ProcessCheckInternetConnection());

        if (isConnected)
        {
            if (isInitialized)
            {
                Debug.Log("Buy package = " + id);

                if (m_PurchaseInProgress == true)
                {
                    yield return 1;
                }

                // For example, Buy(2) requests the third product registered above, "Large Pack".
                m_Controller.InitiatePurchase(m_Controller.products.all[id]);
                m_PurchaseInProgress = true;
            }
        }
        else
        {
            OpenNoWiFi();
        }
    }

    /// <summary>
    /// Maps the bought product's id back to its position i and flags "BuyPackage_i"; returning
    /// Complete tells the store the purchase is done.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        m_PurchaseInProgress = false;

        for (int i = 0; i < m_Controller.products.all.Length; i++)
        {
            if (m_Controller.products.all[i].definition.id == e.purchasedProduct.definition.id)
            {
                // For "mega" at position 4 this sets BuyPackage_4 to 1 and sends a "BuyPackage_4"
                // analytics event.
                PlayerPrefs.SetInt("BuyPackage_" + i, 1);
                AnalytiAll.EventManager.ButtonClick("BuyPackage_" + i);
            }
            CheckPurchase();
        }

        if (UnlockContent != null)
            UnlockContent();

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Adds the pack's gold, shows the bought state for 1.5 seconds, then restores the button so a
    /// consumable pack can be bought again.
    /// </summary>
    IEnumerator BuyDone(GameObject BoxPB, int priceindex)
    {
        LoadBlack.SetActive(false);

        MainScript.GoldPlus(ShopPacksPrices[priceindex]);

        BoxPB.GetComponent<Button>().enabled = false;
        BoxPB.transform.GetChild(0).gameObject.SetActive(false);
        BoxPB.transform.GetChild(1).gameObject.SetActive(true);
        BoxPB.transform.GetChild(2).gameObject.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        BoxPB.GetComponent<Button>().enabled = true;
        BoxPB.transform.GetChild(0).gameObject.SetActive(true);
        BoxPB.transform.GetChild(1).gameObject.SetActive(false);
        BoxPB.transform.GetChild(2).gameObject.SetActive(false);
    }

    /// <summary>
    /// Each of flags 0 to 4 is reset to 0 before its reward starts, so a set flag grants gold once;
    /// flag 5 stays set.
    /// </summary>
    public void CheckPurchase()
    {
        if (PlayerPrefs.GetInt("BuyPackage_0") == 1)
        {
            PlayerPrefs.SetInt("BuyPackage_0", 0);
            StartCoroutine(BuyDone(BoxPurch[0], 0));
            GoldAnim.SetBool("settrue", true);
        }
        if (PlayerPrefs.GetInt("BuyPackage_1") == 1)
        {
            PlayerPrefs.SetInt("BuyPackage_1", 0);
            StartCoroutine(BuyDone(BoxPurch[1], 1));
            GoldAnim.SetBool("settrue", true);
        }
        if (PlayerPrefs.GetInt("BuyPackage_2") == 1)
        {
            PlayerPrefs.SetInt("BuyPackage_2", 0);
            StartCoroutine(BuyDone(BoxPurch[2], 2));
            GoldAnim.SetBool("settrue", true);
        }
        if (PlayerPrefs.GetInt("BuyPackage_3") == 1)
        {
            PlayerPrefs.SetInt("BuyPackage_3", 0);
            StartCoroutine(BuyDone(BoxPurch[3], 3));
            GoldAnim.SetBool("settrue", true);
        }
        if (PlayerPrefs.GetInt("BuyPackage_4") == 1)
        {
            PlayerPrefs.SetInt("BuyPackage_4", 0);
            StartCoroutine(BuyDone(BoxPurch[4], 4));
            GoldAnim.SetBool("settrue", true);
        }
        if (PlayerPrefs.GetInt("BuyPackage_5") == 1)
        {
            BoxPurch[5].GetComponent<Button>().enabled = false;
            BoxPurch[5].transform.GetChild(0).gameObject.SetActive(false);
            BoxPurch[5].transform.GetChild(1).gameObject.SetActive(true);
            BoxPurch[5].transform.GetChild(2).gameObject.SetActive(true);
            AMEvents.Ad.Banner.DisableAd();
            LoadBlack.SetActive(false);
        }
    }

    /// <summary>
    /// StopAllCoroutines ends every coroutine on this component, including a Buying or BuyDone
    /// still running.
    /// </summary>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        m_PurchaseInProgress = false;
        LoadBlack.SetActive(false);
        AMEvents.Ad.Interstitial.Show();

        StopAllCoroutines();
    }

    /// <summary>
    /// Any kind of failure shows the NoWiFi panel; the switch only chooses the log message.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        isInitialized = false;

        Debug.Log("Billing failed to initialize!");
        OpenNoWiFi();

        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                Debug.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                Debug.Log("No products available for purchase!");
                break;
        }
    }

    /// <summary>
    /// The connection check is started but not waited for; restoring goes through the Apple
    /// extension taken in OnInitialized.
    /// </summary>
    public void RestorePurchase()
    {
        CheckInternetConnection();
        if (isInitialized)
        {
            m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
        }
    }

    /// <summary>
    /// Logs the same message whether success is true or false.
    /// </summary>
    private void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");
    }

    private void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    public void CheckInternetConnection()
    {
        StartCoroutine(ProcessCheckInternetConnection());
    }

    public IEnumerator ProcessCheckInternetConnection()
    {
        WWW www = new WWW("https://connection-check.example/admin/files/check_connection.html");

        StartCoroutine(WaitForRequest(www));
        yield return StartCoroutine(WaitForRequest(www));
    }

    /// <summary>
    /// Yielding the WWW waits until the request ends; a null error then counts as connected.
    /// </summary>
    public IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
            isConnected = true;
        else
            isConnected = false;
    }

    public void OpenNoWiFi()
    {
        NoWiFi.SetActive(true);
        LoadBlack.SetActive(false);
    }

    /// <summary>
    /// An interstitial ad is shown each time the no-connection panel is closed.
    /// </summary>
    public void CloseNoWiFi()
    {
        NoWiFi.SetActive(false);
        LoadBlack.SetActive(false);
        AMEvents.Ad.Interstitial.Show();
    }
}
