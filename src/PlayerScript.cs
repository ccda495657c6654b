/*
 * Drives the player ball: while the game is started it moves along its forward axis at speed,
 * which Start first scales by difficulty. FixedUpdate decides from score and speed whether
 * acceleration is on, and Update then adds a score-dependent increment per second. The ball mesh
 * and trail height come from GameManager arrays indexed by GetIntMesh. They are applied in Start
 * and again whenever GameManager.isSetBall is raised. changeColor recolors the ball, trail and
 * perfect particle together.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic; 
 
public class PlayerScript : MonoBehaviour 
{ 
	public GameObject Perfect; 
	private static PlayerScript instance; 
 
	/// <summary>
	/// Finds the scene's PlayerScript on first access and caches it; yields null if none exists.
	/// </summary>
	public static PlayerScript Instance 
	{ 
		get 
		{ 
			if (instance == null) 
			{ 
				instance = FindObjectOfType<PlayerScript>(); 
			} 
			return instance; 
		} 
	} 
 
	public Renderer rend; 
 
	public float speed; 
	public float speedincrementar; 
	public ParticleSystem perfectParticle; 
 
	public TrailRenderer trailren; 
	public List<Color32> colors = new List<Color32>(); 
	private int randomcolor; 
	public int type; 
	public static bool perfecthit; 
	private bool speedUpState = false; 
	public Text speedTxt; 
	private int meshPosition;
 
 
	// Use this for initialization 
	void Start () 
	{ 

		perfecthit = false; 
		// Difficulty 1 and any value outside 2–5 keep the Inspector values; level n multiplies
		// both by 1 + 0.2·(n−1), e.g. level 3 turns speed 10 into 14.
		if(GameManager.difficulty == 1)
		{ 
 
		} 
		else if(GameManager.difficulty == 2)
		{ 
			speed = speed*1.2f; 
			speedincrementar = speedincrementar*1.2f;
		} 
		else if(GameManager.difficulty == 3)
		{ 
			speed = speed*1.4f; 
			speedincrementar = speedincrementar*1.4f;
		} 
		else if(GameManager.difficulty == 4)
		{ 
			speed = speed*1.6f; 
			speedincrementar = speedincrementar*1.6f;
		} 
		else if(GameManager.difficulty == 5)
		{ 
			speed = speed*1.8f; 
			speedincrementar = speedincrementar*1.8f;
		} 
 
		Application.targetFrameRate = 60;
		meshPosition = GameManager.Instance.GetIntMesh();
		// The same index reads globe and trailY, so the two arrays must line up entry for entry.
		rend.transform.GetComponent<MeshFilter>().mesh = GameManager.Instance.globe[meshPosition];
		trailren.transform.localPosition = new Vector3(trailren.transform.localPosition.x, GameManager.Instance.trailY[meshPosition], trailren.transform.localPosition.z); 
	} 
 
	public void DisableperfectParticle() 
	{ 
		perfectParticle.gameObject.SetActive(false); 
	} 
 
	public void changeColor(Color32 currentcolor, int typeofcolor) 
	{ 
		rend.materials[0].shader = Shader.Find("Standard");
		rend.materials[0].color = currentcolor; 
		type = typeofcolor;
		setTrailColor(currentcolor);
 
		perfectParticle.startColor=(currentcolor); 
	} 
 
	void setTrailColor(Color32 col)
	{
		// Releases the previous trail material before creating a new one, so repeated color
		// changes don't pile up material instances.
		Destroy(trailren.material);
		trailren.material = new Material(Shader.Find("Sprites/Default"));
 
		float alpha = 0.5f;
		Gradient gradient = new Gradient();
		// Trail keeps one solid color and fades from half opacity at its head to fully transparent
		// at its tail.
		gradient.SetKeys(
			new GradientColorKey[] { new GradientColorKey(col, 0.0f), new GradientColorKey(col, 1.0f) },
			new GradientAlphaKey[] { new GradientAlphaKey(alpha, 0.0f), new GradientAlphaKey(0, 1.0f) }
		);
		trailren.colorGradient = gradient;
		
	}
	void setTrailColor()
	{
		trailren.material = new Material(Shader.Find("Sprites/Default"));
 
		float alpha = 0.5f;
		Gradient gradient = new Gradient();
		gradient.SetKeys(
			new GradientColorKey[] { new GradientColorKey(colors[randomcolor], 0.0f), new GradientColorKey(colors[randomcolor], 1.0f) },
			new GradientAlphaKey[] { new GradientAlphaKey(alpha, 0.0f), new GradientAlphaKey(0, 1.0f) }
		);
		trailren.colorGradient = gradient;
		
	}
	// Update is called once per frame 
	void Update () 
	{
		if(GameManager.isSetBall)
		{
			meshPosition = GameManager.Instance.GetIntMesh();
			rend.transform.GetComponent<MeshFilter>().mesh = GameManager.Instance.globe[meshPosition];
			trailren.transform.localPosition = new Vector3(trailren.transform.localPosition.x, GameManager.Instance.trailY[meshPosition], trailren.transform.localPosition.z);
			// Cleared so the mesh swap runs once per request rather than every frame.
			GameManager.isSetBall = false;
		}
	 
		if(GameManager.gameStarted) 
		{ 
			transform.Translate(Vector3.forward * speed * Time.deltaTime);

			if (speedUpState)
			{
				// Increment is per second, e.g. 0.17 at 60 fps adds about 0.0028 each frame.
				speed += NewIncrementationValue() * Time.deltaTime;
			}

			speedTxt.text = speed.ToString(); 
		} 
	} 

	private void FixedUpdate()
	{
		// Decided in the physics step and read by the next Update calls.
		speedUpState = IncrementOrNot();
	}

	/// <summary>
	/// Score below 1000 gives 0.17, strictly between 1000 and 2000 gives 0.1, above 3000 gives
	/// 0.05; exactly 1000 and 2000–3000 give 0.
	/// </summary>
	float NewIncrementationValue()
	{
		float increment=0;

		if (GameManager.score <1000)
		{
			increment = .17f;
		}

		if (GameManager.score > 1000 && GameManager.score < 2000)
		{
			increment = .1f;
		}

		if (GameManager.score > 3000)
		{
			increment = .05f;

		}
			return increment;
	}
	/// <summary>
	/// At score 500 acceleration stops once speed exceeds 25; between 2000 and 3000 it is off; at
	/// exactly 1000 it is on but the increment is 0.
	/// </summary>
	bool IncrementOrNot()
	{
		if (speed > 25 && GameManager.score <1000)
		{
			return false;
		}
		if (GameManager.score > 1000 && GameManager.score < 2000)
		{
			return true;
		}
		if (GameManager.score > 2000 && GameManager.score < 3000)
		{
			return false;

		}
		return true;
	}
} 
