/*
 * Each frame, chooses which axis of the AspectRatioFitter drives the other from the parent's
 * shape, and sets the PercentageSizeAdjuster on the same object to size only that driving axis.
 * Update calls UpdateAspectRatioFitter. It re-fetches any missing references and skips the pass
 * while the parent's size equals the last size seen. Otherwise it picks a mode, and SetAspectRatio
 * applies it to both components and resizes at once.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AspectRatioFitter))]
[RequireComponent(typeof(PercentageSizeAdjuster))]
[ExecuteInEditMode]
public class AutomaticAspectRatioCalculator : MonoBehaviour
{
	RectTransform parentRectTransform;
	RectTransform rectTransform;
	PercentageSizeAdjuster percentageSizeAdjuster;
	AspectRatioFitter aspectRatioFitter;
	/// <summary>
	/// Parent width and height from the last completed pass. It starts at zero, so the first pass
	/// runs unless the parent is itself zero-sized.
	/// </summary>
	Vector2 lastSize;

	void Start ()
	{
		Initialize ();
	}

	/// <summary>
	/// Fetches only references that are still null, so calling it on every pass costs little once
	/// all four are set.
	/// </summary>
	void Initialize() {
		if(aspectRatioFitter == null){
			aspectRatioFitter = GetComponent<AspectRatioFitter>();
		}
		if(percentageSizeAdjuster == null)
			percentageSizeAdjuster = GetComponent<PercentageSizeAdjuster>();

		if(rectTransform == null)
			rectTransform = GetComponent<RectTransform>();

		if(parentRectTransform == null)
			parentRectTransform = transform.parent.GetComponent<RectTransform>();
	}
	
	void Update ()
	{
		UpdateAspectRatioFitter ();
	}

	void UpdateAspectRatioFitter ()
	{
		Initialize();

		if (lastSize.x == parentRectTransform.rect.width && lastSize.y == parentRectTransform.rect.height)
			return;

		// Landscape parent: height drives width first. If the width read after SetAspectRatio has
		// resized the element exceeds the parent's, width drives height instead so the element
		// fits. For example, an 800x400 parent whose child comes out 900 wide flips to
		// WidthControlsHeight.
		if (parentRectTransform.rect.width > parentRectTransform.rect.height) {
			SetAspectRatio (AspectRatioFitter.AspectMode.HeightControlsWidth);
			if (rectTransform.rect.width > parentRectTransform.rect.width)
				SetAspectRatio (AspectRatioFitter.AspectMode.WidthControlsHeight);
		} else {
			// Portrait or square parent: the mirror case, width first, falling back to height if
			// the element ends up taller than the parent.
			SetAspectRatio (AspectRatioFitter.AspectMode.WidthControlsHeight);
			if (rectTransform.rect.height > parentRectTransform.rect.height)
				SetAspectRatio (AspectRatioFitter.AspectMode.HeightControlsWidth);
		}

		lastSize.x = parentRectTransform.rect.width;
		lastSize.y = parentRectTransform.rect.height;
	}

	void SetAspectRatio (AspectRatioFitter.AspectMode mode)
	{
		switch (mode) {
		case AspectRatioFitter.AspectMode.HeightControlsWidth:
			aspectRatioFitter.aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
			percentageSizeAdjuster.adjustHeight = true;
			percentageSizeAdjuster.adjustWidth = false;
			break;
		case AspectRatioFitter.AspectMode.WidthControlsHeight:
			aspectRatioFitter.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
			percentageSizeAdjuster.adjustHeight = false;
			percentageSizeAdjuster.adjustWidth = true;
			break;
		}
		percentageSizeAdjuster.DoUpdate();
	}

}
