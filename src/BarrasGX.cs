/*
 * Animates a RectTransform's width back and forth between zero and its starting width, using a
 * random start phase and a random speed for each instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarrasGX : MonoBehaviour {
	
	public RectTransform toScale;
    private Vector2 max;
    private Vector2 min;
    private bool indo;
    private float time;
    private float delay;
    private PercentageSizeAdjuster percentageSizeAdjuster;

	// Use this for initialization
	void Start () {
        // The starting size sets the widest point, and the height stays fixed at its starting
        // value.
        max = toScale.sizeDelta;
        min = new Vector2(0, max.y);
        time = Random.Range(0f,1f);
        // delay is the sweep speed in units per second, so a value of 0.5 takes two seconds to go
        // from zero to full width.
        delay = Random.Range(0.2f,1f);
        percentageSizeAdjuster = GetComponent<PercentageSizeAdjuster>();
        // GetComponent returns null when the object has no PercentageSizeAdjuster, and this line
        // then throws.
        percentageSizeAdjuster.enabled = false;

    }
	
	// Update is called once per frame
	void Update () {
        // time can go a little past 1 or below 0 for one frame, but Vector2.Lerp clamps it, so the
        // size stays in range.
        toScale.sizeDelta = Vector2.Lerp(min, max, time);
        if (indo)
        {
            if(time >= 1)
                indo = false;
            else
                time += delay * Time.deltaTime;
        }
        else
        {
            if (time <= 0)
                indo = true;
            else
                time -= delay * Time.deltaTime;
        }
	}
}
