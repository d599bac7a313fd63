/*
 * Slide-in help panel with a dimmed backdrop. Show activates it and sets the showing flag. Each
 * Update then moves the panel toward its shown position and fades the black backdrop up to 0.8
 * alpha. Once hidden, Update slides the panel away and deactivates the panel and backdrop after it
 * arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class HELPWindow : Singleton<HELPWindow>
{
	public RectTransform Slider;
	public Button ToggleButton;
	public float showAlphaSpeed;
	public float showSpeed;
	public Image blackBackground;

	private RectTransform rectTransform;
	private bool isShowing;
	private float alpha;
	private Color colorAux;
	private Vector2 shownPosition;
	private Vector2 hiddenPosition;

	void Start()
	{
		rectTransform = GetComponent<RectTransform>();

		ToggleButton.onClick.AddListener(() =>
		{
			ToggleShow();
		});

		shownPosition = Vector2.zero;
		hiddenPosition = shownPosition;

		// Update overwrites this each frame by adding the panel height to y, so this value holds
		// only until the first frame.
		hiddenPosition.y = -Slider.rect.height;
	}

	public void Show()
	{
		gameObject.SetActive(true);
		isShowing = true;
	}

	void ToggleShow()
	{
		// Only clears the flag; Update does the sliding and fading out.
		isShowing = false;
		blackBackground.raycastTarget = false;
	}

	void Update()
	{
		hiddenPosition = shownPosition;
		hiddenPosition.y += Slider.sizeDelta.y;

		if (isShowing)
		{
			blackBackground.raycastTarget = true;
			alpha = Mathf.MoveTowards(alpha, 0.8f, Time.deltaTime * showAlphaSpeed);

			if (!Slider.gameObject.activeSelf)
			{
				Slider.gameObject.SetActive(true);
			}

			if (!blackBackground.gameObject.activeSelf)
			{
				blackBackground.gameObject.SetActive(true);
			}

			if (Slider.anchoredPosition != shownPosition)
			{
				Slider.anchoredPosition = Vector3.MoveTowards(Slider.anchoredPosition, shownPosition, Time.deltaTime * showSpeed);
			}
		}
		else
		{
			blackBackground.raycastTarget = false;

			if (Slider.anchoredPosition != hiddenPosition)
			{
				Slider.anchoredPosition = Vector3.MoveTowards(Slider.anchoredPosition, hiddenPosition, Time.deltaTime * showSpeed);
			}
			else
			{
				// The panel and backdrop are deactivated only after the slide has reached the
				// hidden position.
				if (Slider.gameObject.activeSelf)
				{
					Slider.gameObject.SetActive(false);
				}

				if (blackBackground.gameObject.activeSelf)
				{
					blackBackground.gameObject.SetActive(false);
				}
			}

			alpha = Mathf.MoveTowards(alpha, 0, Time.deltaTime * showAlphaSpeed);
		}

		colorAux.a = alpha;

		blackBackground.color = colorAux;
	}
}
