/*
 * Modal number pad that collects a value of up to five digits and hands it to a caller.
 * StartTyping stores the apply, cancel and hide callbacks and the button labels, then shows the
 * pad. Update slides the panel in and fades a black backdrop toward 0.8 alpha, or slides the panel
 * out and deactivates it. Keys reach AddDigit, where "+" and "-" parse the typed text and pass it
 * to the apply or cancel callback, and Terminate then clears all state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Calculator : Singleton<Calculator>
{
	public RectTransform Slider;
	public Button Plus;
	public Button Minus;
	public Button ToggleButton;
	public InputField input;
	public float showAlphaSpeed;
	public float showSpeed;
	public Image blackBackground;
	public GameObject prefab;

	private RectTransform rectTransform;
	private Text cancelLabel;
	private Text applyLabel;
	private bool isShowing;
	private float alpha;
	private Color colorAux;
	private Vector2 shownPosition;
	private Vector2 hiddenPosition;
	private int finalLife;
	private string targetLife;
	private System.Action<int> OnApply;
	private System.Action<int> OnCancel;
	private System.Action OnHide;
	private CanvasGroup canvasGroup;

	private Calculator newCalc;

	void Start()
	{
		Initialize();
	}

	void Initialize()
	{
		// applyLabel doubles as the done flag, so StartTyping can call this before Start has run
		// without repeating the setup or adding a second listener.
		if (applyLabel != null)
			return;

		canvasGroup = GetComponent<CanvasGroup>();
		rectTransform = GetComponent<RectTransform>();
		cancelLabel = Minus.GetComponentInChildren<Text>();
		applyLabel = Plus.GetComponentInChildren<Text>();

		ToggleButton.onClick.AddListener(() =>
		{
			ToggleShow();
		});

		shownPosition = Vector2.zero;
		hiddenPosition = shownPosition;

		// The hidden position sits one panel height above the shown one; Update recomputes it each
		// frame to follow size changes.
		hiddenPosition.y = Slider.rect.height;

		targetLife = "0";
	}

	public void StartTyping(System.Action<int> Apply, System.Action<int> Cancel = null, System.Action Hide = null, string cancelButton = "Cancel", string applyButton = "Apply")
	{
		// A request while the pad is open is ignored, so the first caller's callbacks stay in
		// place.
		if (isShowing)
		{
			return;
		}

		gameObject.SetActive(true);

		Initialize();

		canvasGroup.alpha = 1;
		canvasGroup.blocksRaycasts = true;

		// Starting at the hidden position makes Update slide the panel in.
		Slider.transform.localPosition = hiddenPosition;

		isShowing = true;

		OnApply = Apply;
		OnCancel = Cancel;
		OnHide = Hide;

		cancelLabel.text = cancelButton;
		applyLabel.text = applyButton;
	}

	void ToggleShow()
	{
		isShowing = false;
		blackBackground.raycastTarget = false;

		// Closing through the toggle calls neither the apply nor the cancel callback, only OnHide.
		if (OnHide != null)
			OnHide();

		Terminate();
	}

	public Calculator CreateInstance()
	{
		var newCalc = Instantiate(prefab, Vector3.zero, Quaternion.identity);
		var calcComponent = newCalc.GetComponent<Calculator>();

		// The first created copy becomes the singleton instance; later copies are returned but not
		// registered.
		if (Singleton<Calculator>.Instance == null)
		{
			Singleton<Calculator>.Instance = calcComponent;
		}

		return calcComponent;
	}

	void Update()
	{
		// The apply and cancel keys stay hidden while the value is zero or empty.
		if(targetLife == "0" || targetLife.Length <= 0)
		{
			if(Plus.gameObject.activeSelf)
				Plus.gameObject.SetActive(false);
			if(Minus.gameObject.activeSelf)
				Minus.gameObject.SetActive(false);
		}
		else
		{
			if(!Plus.gameObject.activeSelf)
				Plus.gameObject.SetActive(true);
			if(!Minus.gameObject.activeSelf)
				Minus.gameObject.SetActive(true);	
		}
        
		hiddenPosition = shownPosition;
		hiddenPosition.y = Slider.rect.height;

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

			input.text = targetLife;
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

	public void AddDigit(string digit)
	{
		if (digit == "+")
		{
			finalLife = int.Parse(targetLife);
			if(OnApply != null)
				OnApply(finalLife);
			Terminate();
		}
		else if (digit == "-")
		{
			finalLife = int.Parse(targetLife);
			if(OnCancel != null)
				OnCancel(finalLife);
			Terminate();
		}
		else if (digit == "c")
		{
			targetLife = "0";
		}
		else if (digit == "<")
		{
			// Backspace on a single character falls back to "0"; "123" becomes "12", and reparsing
			// keeps the text a plain number.
			if (targetLife.Length - 1 <= 0)
			{
				targetLife = "0";
			}
			else 
			{
				int value;

				var newLife = targetLife.Remove(targetLife.Length - 1);

				if (int.TryParse(newLife, out value))
				{
					targetLife = value.ToString();
				}
				else
				{
					targetLife = "0";
				}
			}
		}
		else
		{
			// Caps input at five characters, so values go up to 99999 and further digits are
			// dropped.
			if(targetLife.Length >= 5)
			{
				return;
			}

			int value;
			if(int.TryParse(digit, out value))
			{
				// "0" is replaced, not extended: typing 7 then 2 gives "7" and then "72".
				if (targetLife != "0")
				{
					targetLife = targetLife + value;
				}
				else
				{
					targetLife = value.ToString();
				}
			}
		}
	}

	void Terminate()
	{
		OnApply = null;
		OnCancel = null;
		OnHide = null;
		targetLife = "0";
		finalLife = 0;

		isShowing = false;
		
		// Hides the pad at once through the canvas group while Update still slides the panel back.
		canvasGroup.alpha = 0;
		canvasGroup.blocksRaycasts = false;
	}
}
