using UnityEngine;

/// <summary>
/// One segment of a ring: the colour group it belongs to, its colour, and the ball entering it.
/// </summary>
public class ColorSetter : MonoBehaviour {

    public int typeofhurdle;

    private Hurdle hurdle;

    void Start()
    {
        hurdle = transform.parent.GetComponent<Hurdle>();
    }

    public void SetColor(Color32 color)
    {
        GetComponent<Renderer>().material.color = color;
    }

    /// <summary>
    /// The first segment the ball enters counts its ring: in the ball's colour it is a pass,
    /// otherwise the run is over.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (hurdle.collided)
        {
            return;
        }

        hurdle.collided = true;
        if (typeofhurdle == PlayerScript.Instance.type)
        {
            GameManager.Instance.Pass();
        }
        else
        {
            GameManager.Instance.GameOver();
        }
    }
}
