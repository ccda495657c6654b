/*
 * DisableObject deactivates the GameObject this component sits on, hiding it and its children.
 */
using UnityEngine;

public class Perfect : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {

	}


	void Start () {

	}

    private void Update()
    {


    }


    public void DisableObject () {

		transform.gameObject.SetActive(false);

	}



}
