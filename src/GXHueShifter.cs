using UnityEngine;
using UnityEngine.UI;

public class GXHueShifter : MonoBehaviour {
	
	
	public float speed = 0f;
	Color start;
	HSBColor aux;
	Image image;
	// Use this for initialization
	void Start () {
		image = GetComponent<Image>();
		aux = new HSBColor(image.color);
	}
	
	// Update is called once per frame
	void Update () {
		
		// PingPong sweeps hue from 0 to 1 and back; speed 0 leaves it fixed at 0.
		aux.h = Mathf.PingPong(Time.time * speed, 1);
		image.color = aux.ToColor();
	}
}
