/*
 * Spawns hurdles along z at a fixed spacing and keeps them in hurdlesGenerated in spawn order,
 * nearest first. Start spawns five. Each Hurdle that passes the player calls removeFromList and
 * then GenerateHurdle, and every LateUpdate passes the first hurdle's first color to PlayerScript.
 */
using System.Collections.Generic;
using UnityEngine;


public class HurdleManager : MonoBehaviour {

	private static HurdleManager instance;

	public static HurdleManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = GameObject.FindObjectOfType<HurdleManager>();
			}

			return instance;
		}
	}



	public static float zposition;
	public List<GameObject> 		hurdlesGenerated = new List<GameObject>();


	public GameObject[] 			Hurdle;

	public float 					distancetoadd;

	public ParticleSystem 			colorParticle;

    public ParticleSystem 			GameOverParticle;


	void Start()
	{
		// Set before the difficulty cut, so the first hurdle uses the full spacing; distancetoadd
		// 10 at difficulty 2 puts hurdles at 40, 49 and 58.
		zposition = 30 + distancetoadd;


		if (GameManager.difficulty == 1) {

		}
		else if (GameManager.difficulty == 2) {

			distancetoadd = distancetoadd - (10*distancetoadd)/100;
	    }
		else if (GameManager.difficulty == 3) {


			distancetoadd = distancetoadd - ( 20 * distancetoadd ) / 100;

		}
		else if (GameManager.difficulty == 4) {


			distancetoadd = distancetoadd - ( 30 * distancetoadd ) / 100;


		}
		else if (GameManager.difficulty == 5) {


			distancetoadd = distancetoadd - ( 40 * distancetoadd ) / 100;

		}

		for (int i = 0; i < 5; i++)
		{
			GenerateHurdle ();
		}
	}

	void LateUpdate () {

		// Unity treats a destroyed object as null, so a destroyed first entry is dropped and
		// replaced.
		if(hurdlesGenerated[0] != null)
		{
			
			PlayerScript.Instance.changeColor(hurdlesGenerated[0].GetComponent<Hurdle>().availableColors[0], hurdlesGenerated[0].GetComponent<Hurdle>().availableoptions[0]);

		}

		else
		{
            hurdlesGenerated.RemoveAt(0);
            GenerateHurdle();
		}




	}
	public void GenerateHurdle()
	{
		GameObject hurdle = Instantiate(Hurdle[Random.Range(0,Hurdle.Length)],new Vector3(0f,0f,zposition), Quaternion.identity);

		hurdlesGenerated.Add(hurdle); // add generated hurdle into hurdle list

		zposition = zposition + distancetoadd;

	}

	public void removeFromList()
	{
		hurdlesGenerated.RemoveAt(0); // remove first generated hurdle from list
	}
}
