using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Run state shared by the scripts: score, stars and settings flags, the chosen ball and background,
/// and the sound.
/// </summary>
public class GameManager : MonoBehaviour {

    private static GameManager instance;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameManager>();
            }
            return instance;
        }
    }

    public static int starScore;
    public static int score;
    public static int difficulty;
    public static bool gameStarted;
    public static bool gameover;
    public static bool isSetBall;
    public static bool vibrationON;
    public static bool soundON;

    public GameObject Player;
    public GameObject GameOverObject;

    /// <summary>
    /// Ball meshes and their trail heights, by the index the shop saves.
    /// </summary>
    public Mesh[] globe;
    public float[] trailY;

    public Image background;
    public Sprite[] backgrounds;

    public Text scoreText;
    public Text starsText;

    public AudioSource passSound;
    public AudioSource gameOverSound;

    private const string PREF_STARS = "STARS";
    private const string PREF_MESH = "MESH";
    private const string PREF_BG = "BG";

    void Awake()
    {
        // A new scene starts with no run going.
        score = 0;
        gameStarted = false;
        gameover = false;
        starScore = PlayerPrefs.GetInt(PREF_STARS, 0);
        background.sprite = backgrounds[GetIntImageBg()];
    }

    void Update()
    {
        scoreText.text = score + "";
        starsText.text = starScore + "";
    }

    public void StartGame()
    {
        gameStarted = true;
    }

    public void SetIntStarScore()
    {
        PlayerPrefs.SetInt(PREF_STARS, starScore);
    }

    public int GetIntMesh()
    {
        return PlayerPrefs.GetInt(PREF_MESH, 0);
    }

    public void SetIntMesh(int index)
    {
        PlayerPrefs.SetInt(PREF_MESH, index);
    }

    public int GetIntImageBg()
    {
        return PlayerPrefs.GetInt(PREF_BG, 0);
    }

    public void SetIntImageBg(int index)
    {
        PlayerPrefs.SetInt(PREF_BG, index);
        background.sprite = backgrounds[index];
    }

    public void SetUpSFXs(bool on)
    {
        passSound.mute = !on;
        gameOverSound.mute = !on;
    }

    public void SetUpBGMusic()
    {
        if (soundON)
        {
            Music().Play();
        }
    }

    public void ReactivateMusic()
    {
        if (soundON)
        {
            Music().Play();
        }
        else
        {
            Music().Stop();
        }
    }

    /// <summary>
    /// The music plays on the audio object that MonoAudioMaster keeps across scene loads.
    /// </summary>
    private AudioSource Music()
    {
        return FindObjectOfType<MonoAudioMaster>().GetComponent<AudioSource>();
    }
}
