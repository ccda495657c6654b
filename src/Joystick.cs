/*
 * Turns horizontal drags into player rotation. A press records the pointer's world x, each held
 * frame adds the movement since the last frame to changeX, and the player's z rotation becomes 180
 * + changeX × 100. Input is ignored while GameManager's game-over object is active.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {

	private static Joystick instance;

	public  GameObject Player;
	private float distValue;
	private float initialX;
	private float changeX;

	private float speed = 100f ;
	private float baseRotationZ = 180;



	public static Joystick Instance
	{
		get {

			if (instance == null) {
				instance = GameObject.FindObjectOfType<Joystick>();

			}
			return instance;
		}

	}


	void OnEnable () {
		Player = GameObject.Find ("Player");
		SetDistValue ();


	}


	public void SetDistValue () {

		// Copied once when enabled; later changes to AdsController.distValue are not seen until
		// it is enabled again.
		distValue = AdsController.distValue;

	}

	void Update () {



		if (GameManager.Instance.GameOverObject.gameObject.activeSelf) {

			return;

		}

		else {

			if (Input.GetMouseButtonDown (0)) {


				// Reset on every press so the gap between two touches is not counted.
				initialX = Camera.main.ScreenToWorldPoint (Input.mousePosition).x;
			}

			if (Input.GetMouseButton (0)) {

				// when finger moves to the right
				if (initialX < (Camera.main.ScreenToWorldPoint (Input.mousePosition).x) ) {

					changeX += Camera.main.ScreenToWorldPoint (Input.mousePosition).x - initialX;

					initialX = Camera.main.ScreenToWorldPoint (Input.mousePosition).x;

				}


				// when finger moves to the left
				else if ( initialX > Camera.main.ScreenToWorldPoint (Input.mousePosition).x ) {

					changeX -= ( initialX - Camera.main.ScreenToWorldPoint(Input.mousePosition).x );

					initialX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;

                }



                lookforangle();

            }

		}



	}




	private void lookforangle () {

		// changeX keeps its total across presses; a 0.5-unit drag to the right turns the player to
		// 230 degrees.
		Player.transform.rotation = Quaternion.Euler (0, 0, baseRotationZ + (changeX * speed));

	}


}
