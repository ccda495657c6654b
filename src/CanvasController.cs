/*
 * Drives the start screen. On enable it restores the saved ring scale from PlayerPrefs, or uses 1
 * if none is saved, and spawns a hidden ring of that size, which also sets
 * AdsController.bannerBottom and distValue. StartPlaying hides the menu objects, shows the ring
 * and the score, places the stars score according to bannerBottom, and then starts the game
 * through GameManager.
 */
using UnityEngine;

public class CanvasController : MonoBehaviour {
    //reference for tap text
    [SerializeField]
    private GameObject tapToStartTxt;

    [SerializeField]
    private GameObject ringSpawnPoint;

    [SerializeField]
    private GameObject ringPrefab;

    [SerializeField]
    private GameObject title;

    [SerializeField]
    private GameObject score;

    [SerializeField]
    private GameObject pauseBtn;

    [SerializeField]
    private GameObject SettingsBtns;

    [SerializeField]
    private GameObject tapToStartBtn;

    [SerializeField]
    private GameObject starsScore;

    private GameObject ring;

    private const string PREF_CHOOSEN_CIRCLE = "RING SIZE";

    float normal_Pause_y;
    float down_Pause_y;
    float normal_score_y;
    float down_score_y;
    void OnEnable()
    {
        if (PlayerPrefs.HasKey(PREF_CHOOSEN_CIRCLE))
        {
            // SpawnTheRightRing stores the scale as a string, so it is parsed back here; a saved
            // "0.75" respawns the small ring.
            SpawnTheRightRing(float.Parse(PlayerPrefs.GetString(PREF_CHOOSEN_CIRCLE)));
        }else
        {
            SpawnTheRightRing(1);
        }

        normal_Pause_y = 884;
        normal_score_y = 0;

        down_Pause_y = 718;
        // SwitchTheBanner uses this y to put starsScore 166 units lower than normal_score_y.
        down_score_y = -166;
    }

    public void StartPlaying()
    {
        SettingsBtns.SetActive(false);
        tapToStartTxt.SetActive(false);
        title.SetActive(false);
        tapToStartBtn.SetActive(false);
        ring.SetActive(true);

        // With the banner at the top (the 1.5 ring), the stars score is moved down before it is
        // shown; otherwise it is shown where it already sits.
        if (!AdsController.bannerBottom)
        {
            SwitchTheBanner();
        }


        if (AdsController.bannerBottom)
        {
            starsScore.SetActive(true);
        }


        score.SetActive(true);
        GameManager.Instance.StartGame();
    }

    public void SpawnTheRightRing(float scale)
    {
        //destroy previous spawned ring
        foreach(Transform child in ringSpawnPoint.transform)   
        {
            // Destroy takes effect at the end of the frame, so removing children while iterating
            // the transform does not disturb the loop.
            GameObject.Destroy(child.gameObject);
        }

        ring = Object.Instantiate(ringPrefab, ringSpawnPoint.transform);
        ring.transform.localScale = new Vector3(scale, scale, scale);

        // The ring stays inactive until StartPlaying turns it on.
        ring.SetActive(false);
        PlayerPrefs.SetString(PREF_CHOOSEN_CIRCLE, scale.ToString());

        // Exact float compares only match the literal scales 1.5, 0.75 and 1; any other scale
        // leaves banner and distValue unchanged.
        if (scale == 1.5f)
        {
            AdsController.bannerBottom = false;
            AdsController.distValue = 1.3f;
        }

        if (scale == .75f)
        {
            AdsController.bannerBottom = true;
            AdsController.distValue = 0.77f;
        }

        if (scale == 1f)
        {
            AdsController.bannerBottom = true;
            AdsController.distValue = 0.97f;
        }


    }    

    void SwitchTheBanner()
    {
       // x and z are forced to 0, so only the y offset set in OnEnable matters.
       starsScore.GetComponent<RectTransform>().localPosition = new Vector3(0, down_score_y, 0);
       starsScore.SetActive(true);
    }

}
