/*
 * Shows the parent LifeController's pending life change as a signed label. The label slides out
 * while a nonzero change waits. It slides back once the controller is updating or the change is
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class TotalValueArea : MonoBehaviour
{

	private RectTransform rectTransform;
	private LifeController parent;
	private Vector3 showingPosition;
	private Vector3 hiddenPosition;
	public float speed = 40f;
	public bool isShowing = false;
	public Text valueText;
	private StringBuilder aux = new StringBuilder();

	// Use this for initialization

	void Start ()
	{
		parent = GetComponentInParent<LifeController>();
		rectTransform = GetComponent<RectTransform>();
		hiddenPosition = Vector3.zero;
		rectTransform.localPosition = hiddenPosition;
	}
	
	void Update ()
	{
		aux.Remove(0, aux.Length);
		// A targetLife of 250 shows +250 and -250 shows -250; Abs keeps the sign from being
		// printed twice.
		aux.Append(parent.targetLife > 0 ? "+" : "-");
		aux.Append(Mathf.Abs(parent.targetLife));

		valueText.text = aux.ToString();
		// The showing point sits one panel width to the left of the rest point. It is recomputed
		// each frame so it follows layout changes.
		showingPosition.x = -rectTransform.rect.width;
		showingPosition.y = 0f;

		if (!parent.isUpdating) {
			if (parent.targetLife != 0)
				isShowing = true;
			else
				isShowing = false;
		} else {
			isShowing = false;
		}



		// Moves at speed units per second toward the chosen point, so a 200-wide panel at speed 40
		// takes 5 seconds to slide fully.
		if (isShowing)
			rectTransform.localPosition = Vector3.MoveTowards (rectTransform.localPosition, showingPosition, Time.deltaTime * speed);
		else
			rectTransform.localPosition = Vector3.MoveTowards (rectTransform.localPosition, hiddenPosition, Time.deltaTime * speed);
	}
}
