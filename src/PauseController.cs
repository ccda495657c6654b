/*
 * Pausing sets Time.timeScale to 0 and shows pauseCanvas; unpausing hides it and restores 1.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {

    public GameObject pauseCanvas;

	public void PauseGame()
    {
        Time.timeScale = 0f;
        pauseCanvas.SetActive(true);
    }


    public void UnPauseGame()
    {
        pauseCanvas.SetActive(false);
        Time.timeScale = 1f;
    }

}
