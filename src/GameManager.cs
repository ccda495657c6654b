using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Run state shared by the scripts: score, stars and settings flags, the chosen ball and background,
/// the sound, and the pass, the end and the restart of a run.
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

    /// <summary>
    /// A ring passed in the ball's colour.
    /// </summary>
    public void Pass()
    {
        score++;
        starScore++;

        PlayerScript player = PlayerScript.Instance;
        player.Perfect.SetActive(true);
        player.Perfect.GetComponent<Perfect>().Invoke("DisableObject", 0.5f);
        player.perfectParticle.gameObject.SetActive(true);
        player.perfectParticle.Play();
        player.Invoke("DisableperfectParticle", 0.5f);

        HurdleManager.Instance.colorParticle.Play();
        passSound.Play();
    }

    /// <summary>
    /// A ring hit in another colour: the game-over panel shows, which stops the steering, and each
    /// ring destroys itself.
    /// </summary>
    public void GameOver()
    {
        gameover = true;
        gameStarted = false;
        GameOverObject.SetActive(true);

        HurdleManager.Instance.GameOverParticle.Play();
        SimpleCameraShake.Instance.StartShake();
        if (vibrationON)
        {
            Handheld.Vibrate();
        }
        gameOverSound.Play();

        SetIntStarScore();
        AdsController.instance.ShowInterstitial();
    }

    /// <summary>
    /// The game-over panel's button: loads the scene again for a new run.
    /// </summary>
    public void Restart()
    {
        SceneManager.LoadScene(0);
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
