/*
 * Shows one player's control panel, fades it in and out, and switches which of three value button
 * groups is visible. Each frame Update reads the player's lock flag from the app data. A locked
 * panel stays shown. Otherwise the panel stays shown until the timer set by EnableUI runs out,
 * then stays only while the parent LifeController has a nonzero target that is not updating, or is
 * typing. Fades run as one coroutine at a time and step the alpha of the panel and every listed
 * element together. signalOrder holds the group order: index 0 is the shown group, and indices 1
 * and 2 pick the main and auxiliary button sprites.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Buttons : MonoBehaviour
{
	public PlayerNumber playerNumber;
	public float timeToDisable;
	public bool isShowing;
	public bool isLocked;
	/// <summary>
	/// Indexed by the integer value of a ButtonSignal, so entries must follow the enum's order;
	/// ButtonSpritesPressed and ButtonContainers are read the same way.
	/// </summary>
	public Sprite[] ButtonSprites;
	public Sprite[] ButtonSpritesPressed;
	public ValueButtonsGroup[] ButtonContainers;

	public Text changeWarning;

	public Button applyButton;
	public Button cancelButton;
	public CanvasGroup[] elements;

	public Button mainButton;
	public Button auxiliarButton;

	private Image mainButtonSprite;
	private Image auxiliarButtonSprite;

	private CanvasGroup canvasGroup
	{
		get
		{
			if (_canvasGroup == null)
				_canvasGroup = GetComponent<CanvasGroup>();
			return _canvasGroup;
		}
		set { _canvasGroup = value; }
	}
	private CanvasGroup _canvasGroup;

	private LifeController parent;
	private RectTransform rectTransform;
	private PercentageSizeAdjuster percentageSizeAdjuster;

	/// <summary>
	/// Time.fixedTime at which the show timer runs out; EnableUI pushes it timeToDisable seconds
	/// ahead.
	/// </summary>
	private float _finishTime;

	private float currentAlpha;
	private float targetAlpha;
	private ButtonStatus buttonStatus;
	/// <summary>
	/// The click handlers reorder this list with Remove and Insert, so it keeps the same three
	/// signals.
	/// </summary>
	private List<ButtonSignal> signalOrder
	{
		get
		{
			if (_signalOrder == null)
				_signalOrder = new List<ButtonSignal>()
				{
					ButtonSignal.Negative,
					ButtonSignal.Positive,
					ButtonSignal.Custom,
				};
			return _signalOrder;
		}
		set { _signalOrder = value; }
	}
	private List<ButtonSignal> _signalOrder;

	void Start()
	{
		rectTransform = GetComponent<RectTransform>();
		percentageSizeAdjuster = GetComponent<PercentageSizeAdjuster>();

		applyButton.onClick.AddListener(() =>
		{
			ApplyValue();
		});

		cancelButton.onClick.AddListener(() =>
		{
			CancelValue();
		});

		mainButton.onClick.AddListener(() =>
		{
			MainButtonClick();
		});

		auxiliarButton.onClick.AddListener(() =>
		{
			AuxiliarButtonClick();
		});

		mainButtonSprite = mainButton.GetComponent<Image>();
		auxiliarButtonSprite = auxiliarButton.GetComponent<Image>();

		parent = transform.GetComponentInParent<LifeController>();
		// Starting Hidden at alpha 0 and then calling EnableUI makes the first Update fade the
		// panel in.
		buttonStatus = ButtonStatus.Hidden;
		currentAlpha = 0;

		isShowing = true;

		EnableUI();
	}

	void OnEnable()
	{
	}

	void Update()
	{
		isLocked = Singleton<AppController>.Instance.appData.lockControllers[(int)playerNumber];

		if (isLocked)
		{
			if (!isShowing)
			{
				EnableUI();
			}
			DoFadeIn();
		}
		else if (isShowing)
		{
			if (Time.fixedTime >= _finishTime)
			{
				// A nonzero target that is no longer updating, or active typing, restarts the
				// timer so the panel stays up while a change is pending.
				if ((parent.targetLife != 0 && !parent.isUpdating) || parent.isTyping)
				{
					EnableUI();
					DoFadeIn();
				}
				else
				{
					isShowing = false;
					DoFadeOut();
				}
			}
			else
			{
				DoFadeIn();
			}
		}
		else
		{
			// Reached after ApplyValue or CancelValue clears isShowing, so the panel fades out on
			// the next frame.
			DoFadeOut();
		}
	}

	public void DoFadeOut()
	{
		// A locked panel does not fade out, even when asked directly.
		if (Singleton<AppController>.Instance.appData.lockControllers[(int)playerNumber])
		{
			return;
		}

		if (buttonStatus == ButtonStatus.Hidden)
		{
			return;
		}

		// Stopping any running fade first keeps a fade-in and a fade-out from both changing
		// currentAlpha.
		StopAllCoroutines();
		StartCoroutine("FadeOut");
	}

	IEnumerator FadeOut()
	{
		buttonStatus = ButtonStatus.FadingOut;
		targetAlpha = 0;

		// Steps 0.1 per frame, so a fade from full alpha takes about ten frames; clicks stop
		// registering once alpha drops below 0.5.
		while (currentAlpha > targetAlpha)
		{
			currentAlpha -= 0.1f;

			canvasGroup.alpha = currentAlpha;

			if (currentAlpha < 0.5f)
			{
				canvasGroup.blocksRaycasts = false;
			}

			foreach (var elem in elements)
			{
				elem.alpha = currentAlpha;

				if (currentAlpha < 0.5f)
				{
					elem.blocksRaycasts = false;
				}
			}

			yield return null;
		}

		buttonStatus = ButtonStatus.Hidden;
	}

	public void DoFadeIn()
	{
		if (buttonStatus == ButtonStatus.OnScreen || signalOrder == null)
		{
			return;
		}
		
		StopAllCoroutines();
		StartCoroutine("FadeIn");
	}
	
	IEnumerator FadeIn()
	{
		gameObject.SetActive(true);

		buttonStatus = ButtonStatus.FadingIn;
		targetAlpha = 1;
		// Each fade-in resets the groups so only the group at the front of signalOrder is visible.
		DoFadeInButtonGroup(signalOrder[0]);
		DoFadeOutButtonGroup(signalOrder[1]);
		DoFadeOutButtonGroup(signalOrder[2]);

		while (currentAlpha < targetAlpha)
		{
			currentAlpha += 0.1f;

			canvasGroup.alpha = currentAlpha;

			if (currentAlpha >= 0.5f)
			{
				canvasGroup.blocksRaycasts = true;
			}

			foreach (var elem in elements)
			{
				elem.alpha = currentAlpha;

				if (currentAlpha >= 0.5f)
				{
					elem.blocksRaycasts = true;
				}
			}

			yield return null;
		}

		buttonStatus = ButtonStatus.OnScreen;
	}

	public void EnableUI()
	{
		isShowing = true;

		_finishTime = Time.fixedTime + timeToDisable;

		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}

	public void ApplyValue()
	{
		parent.ApplyValue();
		isShowing = false;
	}

	public void CancelValue()
	{
		parent.CancelValue();
		isShowing = false;
	}

	void MainButtonClick()
	{
		EnableUI();

		// Example: from Negative, Positive, Custom this fades in Positive and gives Positive,
		// Negative, Custom, so the main button now shows the Negative sprite and the auxiliary
		// button shows Custom.
		var currentMainButton = signalOrder[0];
		var currentAuxiliarButton = signalOrder[1];

		DoFadeOutButtonGroup(currentMainButton);
		DoFadeInButtonGroup(currentAuxiliarButton);

		signalOrder.Remove(currentAuxiliarButton);
		signalOrder.Insert(0, currentAuxiliarButton);

		SetMainButton();
		SetAuxiliarButton();
	}

	void AuxiliarButtonClick()
	{
		EnableUI();

		var currentMainButton = signalOrder[0];
		var currentCustomButton = signalOrder[2];

		DoFadeOutButtonGroup(currentMainButton);
		DoFadeInButtonGroup(currentCustomButton);

		// Example: from Negative, Positive, Custom the moves give Positive, Custom, Negative and
		// then Custom, Positive, Negative, so Custom is shown and the buttons show Positive and
		// Negative.
		signalOrder.Remove(currentMainButton);
		signalOrder.Insert(2, currentMainButton);
		signalOrder.Remove(currentCustomButton);
		signalOrder.Insert(0, currentCustomButton);

		SetMainButton();
		SetAuxiliarButton();
		DoFadeInButtonGroup(signalOrder[0]);
	}

	void SetMainButton()
	{
		// The main button shows the group it would switch to, which is the second entry.
		mainButtonSprite.sprite = ButtonSprites[(int)signalOrder[1]];

		var spriteState = mainButton.spriteState;
		spriteState.pressedSprite = ButtonSpritesPressed[(int)signalOrder[1]];
		mainButton.spriteState = spriteState;
	}

	void SetAuxiliarButton()
	{
		auxiliarButtonSprite.sprite = ButtonSprites[(int)signalOrder[2]];

		var spriteState = auxiliarButton.spriteState;
		spriteState.pressedSprite = ButtonSpritesPressed[(int)signalOrder[2]];
		auxiliarButton.spriteState = spriteState;
	}

	void DoFadeInButtonGroup(ButtonSignal group)
	{
		if (ButtonContainers != null && ButtonContainers[(int)group] != null)
		{
			ButtonContainers[(int)group].DoFadeIn();
		}
	}

	void DoFadeOutButtonGroup(ButtonSignal group)
	{
		if (ButtonContainers != null && ButtonContainers[(int)group] != null)
		{
			ButtonContainers[(int)group].DoFadeOut();
		}
	}
}
