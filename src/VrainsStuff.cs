/*
 * Colours the life display red once the parent LifeController's current life is at or below a
 * tenth of the app's starting life, and white otherwise. The colour is left unchanged while life
 * is updating.
 */
using UnityEngine;

public class VrainsStuff : MonoBehaviour
{
	public Color redColor;

	private SkinController skinController;
	private LifeController lifeController;

	void Start ()
	{
		lifeController = GetComponentInParent<LifeController>();
		skinController = GetComponent<SkinController>();
	}
	
	void Update ()
	{
		if (lifeController.isUpdating)
			return;

		// A starting life of 8000 gives a threshold of 800, so 800 is red and 801 is white.
		if (lifeController.currentLife <= Mathf.FloorToInt(Singleton<AppController>.Instance.appData.startLife / 10))
			skinController.SetLifeColor(redColor);
		else {
			skinController.SetLifeColor(Color.white);
		}
	}
}
