/*
 * Shakes a camera transform randomly around its start position for shakeDuration seconds. The
 * offset stays at full magnitude for the first 75% of the time, then fades to zero.
 */
using UnityEngine;
using System.Collections;
 
public class SimpleCameraShake : MonoBehaviour 
{ 
	private static SimpleCameraShake instance;

	public static SimpleCameraShake Instance
	{ 
		get 
		{ 
			if (instance == null) 
			{ 
				instance = FindObjectOfType<SimpleCameraShake>(); 
			} 
			return instance; 
		} 
	} 

	public Transform shakeCam; 
	public float shakeDuration = 0.5f;
 
	public float shakeMagnitude = 0.1f; 
	private Vector3 startPos = new Vector3(0f,0f,0f); 
 
	void Start () 
	{ 

		startPos = shakeCam.position; 
	} 
 
	public void StartShake() 
	{ 
		// Cancels any running shake so offsets never stack.
		StopAllCoroutines(); 
		StartCoroutine("Shake"); 
	} 
 
	IEnumerator Shake() 
	{ 
		float elapsedTime = 0f; 
		while (elapsedTime < shakeDuration) 
		{ 
 
			elapsedTime += Time.deltaTime; 
			float percentComplete = elapsedTime / shakeDuration; 
			// Full strength until 75% done, then linear fade, e.g. at 87.5% damper is 0.5.
			float damper = 1f - Mathf.Clamp(4f * percentComplete - 3f, 0f, 1f); 
			float x = UnityEngine.Random.value * 2f - 1f; 
			float y = UnityEngine.Random.value * 2f - 1f; 
			x *= shakeMagnitude * damper; 
			y *= shakeMagnitude * damper; 
 
			shakeCam.position = new Vector3(startPos.x + x, startPos.y + y, startPos.z); 
			yield return null;
		} 
		// Snaps back exactly, since the last random offset isn't zero.
		shakeCam.position = startPos; 
	} 
} 
