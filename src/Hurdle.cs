/*
 * One obstacle ring. It picks a random start angle and gives each group of parts a different color
 * taken from options, recording them in availableColors and availableoptions. HurdleManager
 * recolors the player from entry 0 of the nearest ring. Each frame the ring spins by spinSpeed.
 * Once it is 0.1 behind the player on z, it drops itself from the manager's list, requests a new
 * ring and removes its own Hurdle component; on game over it destroys its whole object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hurdle : MonoBehaviour {

	private static Hurdle instance;
	public static Hurdle Instance
	{
		get {

			if (instance == null) {
				instance = GameObject.FindObjectOfType<Hurdle>();

			}
			return instance;
		}

	}



	[System.Serializable]
	public class HurdleTypes
	{
		public List<GameObject> parts = new List<GameObject>();
	}

	public bool initial;
	public bool collided;

	private bool canrotate;

	private float spinSpeed;


	public List<HurdleTypes> typeofhurdles = new List<HurdleTypes>();

	public List<Color32> colors = new List<Color32>();
	public List<Color32> availableColors = new List<Color32>();
	public List<int> availableoptions = new List<int>();
	public List<int> options = new List<int>();

	private bool hurdlegenerated;

	private float angle = 1f;


	void Start () {

		RandomiseColor();

		if(Random.Range(0,3) == 0)
		{
		}

		canrotate = true;


		// Degrees per second, from -50 to 50; the sign sets the spin direction.
		spinSpeed = Random.Range(-50f,50f);
	}

	void RandomiseColor()
	{
		angle = Random.Range(0,360);
		transform.rotation = Quaternion.Euler(0,0, angle);

		for (int i = 0; i < typeofhurdles.Count; i++)  
		{
            

 

			// Removing the picked entry keeps group colors distinct, so options needs at least as
			// many entries as typeofhurdles. For example, options [0,1,2] picking index 1 uses
			// colors[1] and leaves [0,2].
			int colorOption = Random.Range(0,options.Count);

			int option = options[colorOption];  

            Color32 color = colors[option];

			availableColors.Add(color);
			availableoptions.Add(option);

			options.RemoveAt(colorOption);

			for (int j = 0; j < typeofhurdles[i].parts.Count; j++) {

				typeofhurdles[i].parts[j].GetComponent<ColorSetter>().SetColor(color);
				typeofhurdles[i].parts[j].GetComponent<ColorSetter>().typeofhurdle = option;
			}





		}
			
	}

	void Update () {

		if (transform.position.z < GameManager.Instance.Player.transform.position.z - 0.1f) {
			HurdleManager.Instance.removeFromList ();
			HurdleManager.Instance.GenerateHurdle ();
			// Removing only the component stops this Update, so the list removal and new ring
			// happen once while the object stays in the scene.
			Destroy (GetComponent<Hurdle> ()); // destroy this hurdle component

		}


		if (canrotate) {
			angle += spinSpeed * Time.deltaTime;
			transform.rotation = Quaternion.Euler (0, 0, angle);
		}



		if(GameManager.gameover)
		{
			DestroyThis();
		}

	}


	public void DestroyThis()
	{
		Destroy(gameObject);
	}



}
