/*
 * Sizes a RectTransform to a percentage of its parent's width, height or both, keeping an
 * unadjusted axis at its current size. The parent is resolved again every frame. The element is
 * resized every frame while ContinuousUpdate is set, and other components can call DoUpdate
 * directly.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PercentageSizeAdjuster : MonoBehaviour
{
	RectTransform rectTransform;
	RectTransform parent;

	public bool adjustWidth;
	public float percentageX;

	public bool adjustHeight;
	public float percentageY;

	public bool ContinuousUpdate = true;

	Vector2 aux;

	Vector2 lastParentSize;

	void Start ()
	{
		Initialize ();
	}

	void Initialize ()
	{
		if (rectTransform != null)
			return;
		rectTransform = GetComponent<RectTransform> ();
		CheckParentHood ();
	}

	void Update ()
	{
		CheckParentHood ();
		if(ContinuousUpdate)DoUpdate();
	}

	/// <summary>
	/// Refetches the parent's RectTransform when none is cached or the object has been reparented.
	/// </summary>
	void CheckParentHood ()
	{
		if (parent == null || transform.parent != parent.transform)
			parent = transform.parent.GetComponent<RectTransform> ();
	}

	public void DoUpdate(){
		Initialize ();

		aux.x = rectTransform.rect.width;
		aux.y = rectTransform.rect.height;

		if (adjustWidth) {
			// Percentages are on a 0 to 100 scale, so 50 on a 600-wide parent gives 300. The
			// result is written as sizeDelta, which equals the rect size only when the anchors
			// coincide.
			aux.x = parent.rect.width * (percentageX / 100f);
		}
		if (adjustHeight) {
			aux.y = parent.rect.height * (percentageY / 100f);
		}

		rectTransform.sizeDelta = aux;
	}

	/// <summary>
	/// Same as DoUpdate(), but scales from the given size instead of reading the parent rect.
	/// </summary>
	public void DoUpdate(Vector2 parentSize){
		Initialize ();

		aux.x = rectTransform.rect.width;
		aux.y = rectTransform.rect.height;

		if (adjustWidth) {
			aux.x = parentSize.x * (percentageX / 100f);
		}
		if (adjustHeight) {
			aux.y = parentSize.y * (percentageY / 100f);
		}

		rectTransform.sizeDelta = aux;
	}
}
