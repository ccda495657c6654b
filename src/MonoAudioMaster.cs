/*
 * Keeps the first enabled instance across scene loads and destroys the GameObject of any later
 * duplicate.
 */
using UnityEngine;

public class MonoAudioMaster : MonoBehaviour {

    private static MonoAudioMaster instance;

	void OnEnable () {
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }else
        {
            Destroy(gameObject);
        }
	}
	
}
