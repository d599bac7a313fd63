/*
 * Fades a group of child buttons in and out through a CanvasGroup. While the parent Buttons is
 * showing, it also keeps the buttons' interactable flags in line with status. Awake numbers the
 * LifeButtons children. Start hides the group and fades it in if it begins OnScreen. DoFadeIn and
 * DoFadeOut stop this component's coroutines before starting theirs, so only one fade runs at a
 * time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ValueButtonsGroup : MonoBehaviour
{
	CanvasGroup _canvasGroup;
	CanvasGroup canvasGroup {
		get {
			if(_canvasGroup==null)
				canvasGroup = GetComponent<CanvasGroup>();
			return _canvasGroup;
		}
		set {
			_canvasGroup = GetComponent<CanvasGroup>();
		}
	}


	Buttons buttons;
	Animation animation;
	Button[] buttonsUI;
	float targetAlpha;
	float currentAlpha;
	RectTransform rectTransform;
	Vector2 maxSize;

	public ButtonStatus status;
	public float unfoldSpeed;

	void Awake ()
	{
		rectTransform = GetComponentInParent<RectTransform>();
		buttons = GetComponentInParent<Buttons>();
		animation = GetComponent<Animation>();
		buttonsUI = GetComponentsInChildren<Button>();
		// Numbering starts from the count of LifeButtons children including inactive ones, but
		// only active ones are numbered. With three active children, the first gets 3 and the last
		// gets 1.
		int index = transform.GetComponentsInChildren<LifeButtons>(true).Length;

		foreach (var item in transform.GetComponentsInChildren<LifeButtons>()) {
			item.childIndex = index;
			index--;
		}
	}


	void Start ()
	{
		maxSize.x = rectTransform.rect.width;
		maxSize.y = rectTransform.rect.height;

		canvasGroup.alpha = 0f;
		if (status == ButtonStatus.OnScreen)
			StartCoroutine("FadeIn");
	}

	void Update ()
	{
		if (!buttons.isShowing)
			return;

		if (status == ButtonStatus.Hidden) {
			// The first button's state stands in for all of them, so the loop runs only when the
			// buttons differ from the wanted state. During FadingIn and FadingOut the flags are
			// left as they are.
			if (buttonsUI[0].interactable) {
				foreach (var button in buttonsUI) {
					button.interactable = false;
				}
			} 
			return;
		}

		if (status == ButtonStatus.OnScreen && !buttonsUI[0].interactable) {
			foreach (var button in buttonsUI) {
				button.interactable = true;
			}
		}
	}

	public void DoFadeOut ()
	{
		if (status == ButtonStatus.Hidden)
			return;

		StopAllCoroutines ();
		StartCoroutine ("FadeOut");
	}

	IEnumerator FadeOut(){
		status = ButtonStatus.FadingOut;
		// Alpha moves by unfoldSpeed per second, so at speed 2 a full fade takes half a second.
		// MoveTowards lands exactly on the target, which ends the loop.
		while(canvasGroup.alpha != 0f)
		{
			canvasGroup.alpha = Mathf.MoveTowards (canvasGroup.alpha, 0f, unfoldSpeed * Time.deltaTime);
			yield return null;
		}
		canvasGroup.alpha = 0f;
		status = ButtonStatus.Hidden;
	}

	public void DoFadeIn ()
	{
		if (status == ButtonStatus.OnScreen)
			return;

		StopAllCoroutines ();
		StartCoroutine ("FadeIn");
	}

	IEnumerator FadeIn(){
		status = ButtonStatus.FadingIn;
		while(canvasGroup.alpha != 1f)
		{
			canvasGroup.alpha = Mathf.MoveTowards (canvasGroup.alpha, 1f, unfoldSpeed * Time.deltaTime);
			yield return null;
		}
		canvasGroup.alpha = 1f;
		// Making the group the last sibling draws it above its siblings once fully shown.
		transform.SetAsLastSibling();
		status = ButtonStatus.OnScreen;
	}
}
