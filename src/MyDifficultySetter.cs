using UnityEngine;

public class MyDifficultySetter : MonoBehaviour {



	// Use this for initialization
	void Start () {

		// Difficulty 2 shortens hurdle gaps by 10%, provided this runs before HurdleManager.Start.
		GameManager.difficulty = 2;
	}


}
