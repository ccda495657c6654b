/*
 * Runs the shop screen where globes and backgrounds are unlocked and chosen. Unlock state lives in
 * PlayerPrefs under "globeList" or "bgList" plus the item index: 1 means unlocked, and 0 or a
 * missing key means locked. GlobeInit and BGInit read these keys, hook up click handlers, show
 * lock overlays and write each item's index as text into its "value" child. Clicks and draws later
 * parse that text back into an index for GameManager. isGlobeTab, set by the tab buttons, decides
 * which list LuckDraw unlocks from and which sprite Tips shows.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using Ad;
using Events;

public class GameShop : MonoBehaviour {




    public GameObject   bgBt,globeBt;

    /// <summary>
    /// Index 0 is the unselected tab look and index 1 the selected look; GlobeBtClick and BGBtClick
    /// swap them.
    /// </summary>
    public Sprite[]     bgSpr;

    public Sprite[]     globeSpr;

    /// <summary>
    /// Still-locked globes, a subset of totalGlobeList. LuckDraw removes each entry it unlocks, and
    /// the remaining count decides whether extractBt is shown.
    /// </summary>
    private List<GameObject> lockedGlobeList = new List<GameObject>();

    /// <summary>
    /// An item's position in this list is the index used in its pref key and passed to
    /// GameManager.SetIntMesh.
    /// </summary>
    public List<GameObject> totalGlobeList  = new List<GameObject>();

  

    public GameObject globeFill, bgFill;

    /// <summary>
    /// The draw button; it is hidden whenever the active tab has no locked items left.
    /// </summary>
    public GameObject   extractBt;

    public GameObject   adsBt;

    public Text         starsScore;

    private List<GameObject> lockedBgList   = new List<GameObject>();
    public  List<GameObject> totalBgList    = new List<GameObject>();

    public  GameObject  tips;
    private Animator    tipsAnimator;



    private bool isGlobeTab;

    /// <summary>
    /// Stars charged per draw; LuckDraw refuses when GameManager.starScore is below this value.
    /// </summary>
    private int luckDrawCost = 50;


	void Start () {
        // Index 0 of each list is forced unlocked before the Init methods read prefs, so the first
        // item never enters a locked list and one choice is always available.
        PlayerPrefs.SetInt("globeList" + 0, 1);
        PlayerPrefs.SetInt("bgList" + 0, 1);
        
        // Both lists must be built before GlobeBtClick, which reads lockedGlobeList.Count to show
        // or hide extractBt.
        GlobeInit();

        BGInit();

        // Opens on the globe tab, which sets isGlobeTab true; LuckDraw and Tips read isGlobeTab
        // to pick which list they act on.
        GlobeBtClick();

        tipsAnimator = tips.GetComponent<Animator>();

    }
	

	void Update () {
        // Refreshed every frame so draws and video rewards show at once.
        starsScore.text = GameManager.starScore + ""; 
	}

    void OnEnable()
    {
        // Checked on each enable, so the video button follows AdsSystem's IsVideoFlag every time
        // the shop reopens.
        if (!AdsSystem.GetInstance().IsVideoFlag)
        {
            adsBt.SetActive(false);
        }else
        {
            adsBt.SetActive(true);
        }
    }

  
    /// <summary>
    /// Builds lockedGlobeList as the still-locked items (pref value 0); only these are candidates
    /// for a draw.
    /// </summary>
    public void GlobeInit()
    {
        for (int i = 0; i < totalGlobeList.Count; i++)
        {

            GameObject obj = totalGlobeList[i];
            
            
            // Each call appends another handler and more locked entries; Start calls this method
            // once.
            EventTriggerListener.Get(obj).onClick += GlobeClick;

            
            bool isUnlocked;
            
            // A missing key reads as 0, so items that were never unlocked count as locked.
            if(PlayerPrefs.GetInt("globeList" + i , 0) ==  0)
            {
                isUnlocked = false;
                lockedGlobeList.Add(totalGlobeList[i]);
            }
            else
            {
                   isUnlocked = true;
            }
             
            
 
            obj.transform.Find("select").gameObject.SetActive(false);

            // GlobeClick checks the active state of "locking", so it must match the pref.
            obj.transform.Find("locking").gameObject.SetActive(!isUnlocked);

            // Stores the index as text: item 3 gets "3", which is later parsed to build
            // "globeList3" and to call SetIntMesh(3).
            obj.transform.Find("value").GetComponent<Text>().text = i + "";

        }

        // Highlights the item at GameManager's current mesh index, which must fall within
        // totalGlobeList.
        totalGlobeList[GameManager.Instance.GetIntMesh()].transform.Find("select").gameObject.SetActive(true);


    }

 
    /// <summary>
    /// 初始化背景选项
    /// </summary>
    public  void BGInit()
    {

        // Same steps as GlobeInit, using "bgList" keys, lockedBgList and the background index from
        // GetIntImageBg.
        for (int i = 0; i < totalBgList.Count; i++)
        {
            GameObject obj = totalBgList[i];


            EventTriggerListener.Get(obj).onClick += BgClick;

            bool isUnlocked;
            if (PlayerPrefs.GetInt("bgList" + i, 0) == 0)
            {
                isUnlocked = false;
                lockedBgList.Add(obj);
            }
            else
            {
                isUnlocked = true;
            } 

            obj.transform.Find("select").gameObject.SetActive(false);

            obj.transform.Find("locking").gameObject.SetActive(!isUnlocked);

            obj.transform.Find("value").GetComponent<Text>().text = i + "";
         }



        totalBgList[GameManager.Instance.GetIntImageBg()].transform.Find("select").gameObject.SetActive(true);

    }

    public void GlobeBtClick()
    {
        globeBt.transform.GetComponent<Image>().sprite  = globeSpr[1];
        bgBt.transform.GetComponent<Image>().sprite     = bgSpr[0];

        globeFill.SetActive(true);
        bgFill.SetActive(false);
        isGlobeTab = true;

        // The draw button follows the locked count of the tab just opened.
        if (lockedGlobeList.Count == 0)
        {
            extractBt.SetActive(false);
        }
        else
        {
            extractBt.SetActive(true);
        }
    }

    /// <summary>
    /// 背景选项按钮点击
    /// </summary>
    public void BGBtClick()
    {
        globeBt.transform.GetComponent<Image>().sprite  = globeSpr[0];
        bgBt.transform.GetComponent<Image>().sprite     = bgSpr[1];

        globeFill.SetActive(false);
        bgFill.SetActive(true);
        isGlobeTab = false;

        if (lockedBgList.Count == 0 )
        {
            extractBt.SetActive(false);
        }
        else
        {
            extractBt.SetActive(true);
        }
    }

    public void GlobeClick(GameObject obj)
    {
       

        // Lock state is taken from the overlay, not from PlayerPrefs.
        if (!obj.transform.Find("locking").gameObject.activeSelf)
        {
            ClearGlobeSelection();

            obj.transform.Find("select").gameObject.SetActive(true);

            // The index comes from the "value" text written in GlobeInit.
            GameManager.Instance.SetIntMesh(int.Parse(obj.transform.Find("value").GetComponent<Text>().text));

            GameManager.isSetBall = true;


        }
        else
        {
            Tips(false, "未解锁");
        }
    }
    public void BgClick(GameObject obj)
    {
        if (!obj.transform.Find("locking").gameObject.activeSelf)
        {
            ClearBgSelection();

            obj.transform.Find("select").gameObject.SetActive(true);

            GameManager.Instance.SetIntImageBg(int.Parse(obj.transform.Find("value").GetComponent<Text>().text));
        }
        else
        {
            Tips(false, "未解锁");
        }
    }


    /// <summary>
    /// Draws one random locked item from the active tab, unlocks and selects it, then charges
    /// luckDrawCost stars; e.g. 80 stars become 30.
    /// </summary>
    public void LuckDraw()
    {
        // Stars are checked before the tab. Too few stars shows the failure tip on either tab,
        // while enough stars with nothing locked does nothing and charges nothing.
        if (GameManager.starScore >= luckDrawCost)
        {

            int r;

            if (isGlobeTab)
            {
                if (lockedGlobeList.Count > 0)
                {

                    ClearGlobeSelection();

                    // The int overload excludes the upper bound, so r runs from 0 to Count-1.
                    r = UnityEngine.Random.Range(0, lockedGlobeList.Count);

                    // r indexes the locked list, not the full list, so the key uses the item's own
                    // "value" text. For example, a locked list of item 2 and item 5 with r = 1
                    // writes "globeList5".
                    PlayerPrefs.SetInt("globeList" + lockedGlobeList[r].transform.Find("value").GetComponent<Text>().text, 1);

                    lockedGlobeList[r].transform.Find("select").gameObject.SetActive(true);
                    lockedGlobeList[r].transform.Find("locking").gameObject.SetActive(false);

                    // Set before Tips(true) below, which shows the sprite of the item at
                    // GetIntMesh.
                    GameManager.Instance.SetIntMesh(int.Parse(lockedGlobeList[r].transform.Find("value").GetComponent<Text>().text));

                    // Removed only after every read of lockedGlobeList[r] is done.
                    lockedGlobeList.RemoveAt(r);

                    if (lockedGlobeList.Count == 0)
                    {
                        extractBt.SetActive(false);
                    }

                    GameManager.isSetBall = true;

                    GameManager.starScore = GameManager.starScore - luckDrawCost;
                    GameManager.Instance.SetIntStarScore();

                    Tips(true, "");
                }
            }
            else
            {
                Debug.Log("lockedBgList.Count   " + lockedBgList.Count);
                if (lockedBgList.Count > 0)
                {

                    ClearBgSelection();


                    r = UnityEngine.Random.Range(0, lockedBgList.Count);


                    // Same rule as the globe branch: the key comes from the item's "value" text,
                    // not from r.
                    PlayerPrefs.SetInt("bgList" + lockedBgList[r].transform.Find("value").GetComponent<Text>().text, 1);

                    lockedBgList[r].transform.Find("select").gameObject.SetActive(true);

                    lockedBgList[r].transform.Find("locking").gameObject.SetActive(false);

                    GameManager.Instance.SetIntImageBg(int.Parse(lockedBgList[r].transform.Find("value").GetComponent<Text>().text));


                    lockedBgList.RemoveAt(r);


                    if (lockedBgList.Count == 0)
                    {
                        extractBt.SetActive(false);
                    }

                    GameManager.starScore = GameManager.starScore - luckDrawCost;
                    GameManager.Instance.SetIntStarScore();

                    Tips(true, "");
                }
            }
        }
        else
        {
            Tips(false, "钻石不足");
        }

    }


    public void WatchVideo()
    {
        // Stars are granted only in VideoCallback.
        AdsSystem.GetInstance().ShowVideo(VideoCallback);
    }

    public void VideoCallback(string str)
    {
        // Only the exact result "SUCCEED" adds 30 stars; any other string changes nothing.
        if (str == "SUCCEED")
        {
            GameManager.starScore = GameManager.starScore + 30;
            GameManager.Instance.SetIntStarScore();
        }
    }

    /// <summary>
    /// Called before a new selection so that only one "select" marker shows per list.
    /// </summary>
    private void ClearGlobeSelection()
    {
        for (int i = 0; i < totalGlobeList.Count; i++)
        {
            totalGlobeList[i].transform.Find("select").gameObject.SetActive(false);
        }
    }


    private void ClearBgSelection()
    {
        for (int i = 0; i < totalBgList.Count; i++)
        {
            totalBgList[i].transform.Find("select").gameObject.SetActive(false);
        }
    }

    public void CloseThis()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// isRewarded picks which child shows: the "Unlocked" text for failures, or the "Rewarded"
    /// panel with the newly selected item's sprite.
    /// </summary>
    private void Tips(bool isRewarded , string text)
    {
        tips.SetActive(true);

        tips.transform.Find("Unlocked" ).gameObject.SetActive(!isRewarded);

        tips.transform.Find("Unlocked" ).GetComponent<Text>().text = text;

        tips.transform.Find("Rewarded").gameObject.SetActive(isRewarded);

        if (isGlobeTab)
        {
            // Copies the "globe" child sprite of the item now at GetIntMesh.
            tips.transform.Find("Rewarded").Find("starsBg" ).GetComponent<Image>().sprite = totalGlobeList[GameManager.Instance.GetIntMesh()].transform.Find("globe").GetComponent<Image>().sprite;
        }
        else
        {
            tips.transform.Find("Rewarded").Find("starsBg" ).GetComponent<Image>().sprite = totalBgList  [GameManager.Instance.GetIntImageBg()].transform.Find("globe").GetComponent<Image>().sprite;
        }


        if (!isRewarded)
        {
            // Only failure tips play the animation.
            tipsAnimator.Play("TipsAnimator");
        }



        // Invoke runs on scaled time, so the tip closes 1.5 game seconds later.
        Invoke("CloseTips", 1.5f);
    }


    public void CloseTips()
    {
        tips.SetActive(false);
    }
}
