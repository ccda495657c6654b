/*
 * Keeps one AdsController alive across scene loads and holds static layout state that other
 * scripts share. CanvasController writes bannerBottom and distValue when a ring size is chosen,
 * and its StartPlaying reads bannerBottom; Joystick copies distValue. Awake claims the singleton,
 * then requests an interstitial and a banner. The close handlers unregister and then request
 * again, and a loaded banner is shown at once.
 */
using UnityEngine;

public class AdsController : MonoBehaviour  {



    public static AdsController instance;

    /// <summary>
    /// Calls to ShowInterstitial since the threshold was last reached; set to 0 in Awake and again
    /// each time it reaches b4Interstiti.
    /// </summary>
    int counter;

    #region Custom Inspecteur Variables

    [Header ("Rating Dialog Auto-Spawn Options")]
    [SerializeField]
    public static int playedGames;
    /// <summary>
    /// Threshold for ShowInterstitial, editable in the inspector; with the default 1, every call
    /// reaches it.
    /// </summary>
    [SerializeField]
    private int b4Interstiti = 1;


    #endregion //end of cst values 

	/// <summary>
	/// Set by CanvasController.SpawnTheRightRing from the ring scale (0.75 gives 0.77, 1 gives
	/// 0.97, 1.5 gives 1.3) and copied by Joystick.SetDistValue.
	/// </summary>
	static public float distValue;
    #region constValues

    /// <summary>
    /// Static so CanvasController can set it per ring size and read it in StartPlaying; only the
    /// 1.5 ring sets it false.
    /// </summary>
    public static bool bannerBottom = true;
    private bool curBannerBottom = true;

    [SerializeField]
    public static int sessionsBeforeRating = 5;
    [SerializeField]
    public static string PREF_NEVER_ASK_RATING = "NEVER_AGAIN";

    #endregion //end of ctsValues

    #region Unity Callbacks

    void Awake () {
        MakeSingleton();

        counter = 0;

		RequestInterstitial();

		RequestBanner();

    }

    #endregion //end of unity callbacks

    #region private Methods

    void MakeSingleton()
    {
        // A second copy, such as one in a reloaded scene, destroys its own GameObject, so the
        // first instance kept by DontDestroyOnLoad stays the only one.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    #endregion //end of private methods

    #region Interstitial Methods
    public void RequestInterstitial()
    {
    }

    void RegisterToInterstitialHandlers()
    {
    }

    void UnRegisterToInterstitialHandlers()
    {
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        // Unregisters first and then requests the next interstitial, so each close leads to
        // exactly one new request.
        UnRegisterToInterstitialHandlers();

        RequestInterstitial();
    }

    public void ShowInterstitial()
    {
        counter++;
        Debug.Log("SHOW FULL ADS CALLER; Counter Value is : " + counter);
        // Example with b4Interstiti set to 3: calls one and two only raise counter, and the third
        // reaches 3 and resets it to 0.
        if (counter >= b4Interstiti)
        {
            Debug.Log("COUNTER IS SUPERIOR TO SEUIL! GONNA SHOW ADS NOw!");
            counter = 0;
            if (Random.Range(0, 2) == 0)
	         return;
        }
       
    }
    #endregion //end of interstitial methods

    #region BannerView
    public void RequestBanner()
    {
    }

    void RegisterToBannerHandlers()
    {
    }

    void UnRegisterToBannerHandlers()
    {
    }

    public void HandleOnBannerAdClosed(object sender, System.EventArgs args)
    {
        UnRegisterToBannerHandlers();

        RequestBanner();
    }

    /// <summary>
    /// A banner is shown as soon as it reports loaded.
    /// </summary>
    public void HandleOnBannerAdLoaded(object sender, System.EventArgs args)
    {
        ShowBanner();
    }

    public void ShowBanner()
    {
    }

    public void HideBanner()
    {
    }

    public void ControlBannerPos()
    {
    }
    #endregion //end of bannerview
}
