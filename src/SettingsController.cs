/*
 * Loads and toggles the vibration and sound settings, stored in PlayerPrefs as 1 for on and 0 for
 * off. Each state is mirrored in a local bool, its button sprite and a static GameManager flag;
 * sound also calls SetUpSFXs. Start reads the prefs, writing 1 for any missing key, and then calls
 * SetUpBGMusic. The button handlers flip and save the state, and the sound handler also calls
 * ReactivateMusic. OnEnable initialises OneSignal with ONESIGNAL_ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour {
    #region References

    [SerializeField]
    private UnityEngine.UI.Image vibrationImage;

    [SerializeField]
    private UnityEngine.UI.Image soundImage;

    [SerializeField]
    private Sprite vibrationONSprite;

    [SerializeField]
    private Sprite vibrationOFFSprite;

    [SerializeField]
    private Sprite soundONSprite;

    [SerializeField]
    private Sprite soundOFFSprite;

    #endregion //end of references


    private const string PREF_VIBRATION_STATE = "VIB";
    private const string PREF_SOUND_STATE = "SOUND";
    private static OneSignal.NotificationOpened ai;
    /// <summary>
    /// Inspector default only: Start overwrites it from the pref, and vibBtnClicked reads it to
    /// decide the new state.
    /// </summary>
    public bool vibrate = true;

    public bool sound = true;


    /// <summary>
    /// App id passed to OneSignal.StartInit each time the object is enabled.
    /// </summary>
    public string ONESIGNAL_ID = "PUT YOUR ONE SIGNAL ID HERE";

    void Start()
    {
        if (PlayerPrefs.HasKey(PREF_VIBRATION_STATE))
        {
            // Any stored value other than 1 counts as off.
            if (PlayerPrefs.GetInt(PREF_VIBRATION_STATE) == 1)
            {
                vibrationImage.sprite = vibrationONSprite;
                vibrate = true;
                GameManager.vibrationON = true;
            }
            else
            {
                vibrationImage.sprite = vibrationOFFSprite;
                vibrate = false;
                GameManager.vibrationON = false;
            }
        }

        // Checked after the read above, so on first launch only this block runs, and it saves
        // vibration as on.
        if (!PlayerPrefs.HasKey(PREF_VIBRATION_STATE))
        {
            PlayerPrefs.SetInt(PREF_VIBRATION_STATE, 1);
            vibrationImage.sprite = vibrationONSprite;
            vibrate = true;
            GameManager.vibrationON = true;
        }

        if (PlayerPrefs.HasKey(PREF_SOUND_STATE))
        {
            if (PlayerPrefs.GetInt(PREF_SOUND_STATE) == 1)
            {
                soundImage.sprite = soundONSprite;
                sound = true;
                GameManager.soundON = true;
                GameManager.Instance.SetUpSFXs(true);
            }
            else
            {
                soundImage.sprite = soundOFFSprite;
                sound = false;
                GameManager.soundON = false;
                GameManager.Instance.SetUpSFXs(false);
            }
        }

        // Same first-launch default, applied to sound.
        if (!PlayerPrefs.HasKey(PREF_SOUND_STATE))
        {
            PlayerPrefs.SetInt(PREF_SOUND_STATE, 1);
            soundImage.sprite = soundONSprite;
            sound = true;
            GameManager.soundON = true;
            GameManager.Instance.SetUpSFXs(true);
        }

        // Called after the sound flag and the SFX setup are settled.
        GameManager.Instance.SetUpBGMusic();
    }

    void OnEnable()
    {
        // Runs on every enable, so re-enabling the object starts the init chain again.
        OneSignal.StartInit(ONESIGNAL_ID).HandleNotificationOpened(HandleNotificationOpened).EndInit();
        // Notifications that arrive while the app is in focus are displayed as notifications.
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
		
    }

    private void InitCallback()
    {
        
        
    }

    private void OnHideUnity(bool isGameShown)
    {
        
        // Pauses scaled time while the game is hidden and restores normal speed when it is shown
        // again.
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }else
        {
            Time.timeScale = 1;
        }
    }

    public void vibBtnClicked()
    {
        Debug.Log("vibrate     " + vibrate);
        // The local flag, not the pref, decides which way the toggle goes.
        if (vibrate)
        {
            vibrate = false;
            PlayerPrefs.SetInt(PREF_VIBRATION_STATE, 0);
            vibrationImage.sprite = vibrationOFFSprite;
            GameManager.vibrationON = false;
        }
        else
        {
            vibrate = true;
            PlayerPrefs.SetInt(PREF_VIBRATION_STATE, 1);
            vibrationImage.sprite = vibrationONSprite;
            GameManager.vibrationON = true;
        }
    }

    public void soundBtnClicked()
    {
        if(sound)
        {
            sound = false;
            PlayerPrefs.SetInt(PREF_SOUND_STATE, 0);
            soundImage.sprite = soundOFFSprite;
            GameManager.soundON = false;
            GameManager.Instance.SetUpSFXs(false);
        }else
        {
            sound = true;
            PlayerPrefs.SetInt(PREF_SOUND_STATE, 1);
            soundImage.sprite = soundONSprite;
            GameManager.soundON = true;
            GameManager.Instance.SetUpSFXs(true);
        }

        // Called after the sound toggle in either direction.
        GameManager.Instance.ReactivateMusic();
    }
}
