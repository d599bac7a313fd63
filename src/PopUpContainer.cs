/*
 * Drives a pop-up made of a title, a description, up to two buttons with callbacks, a loading icon
 * and a fading background. Open and Close play the named animations on mainContainer. Both are
 * gated on colorAux, which holds the alpha last written by SetFade rather than the live background
 * colour. Open runs only at exactly zero; Close runs only above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpContainer : MonoBehaviour
{
	public Animation mainContainer;
	public Image bg;
	public Text title;
	public Text description;
	public Button button1;
	public Button button2;
	public Image loadingIcon;

	RectTransform rectTransform;
	bool isOpen=false;
	Vector2 aux;
	Color colorAux;

	void Awake ()
	{
		// Keeps the width delta, sets the height delta to -1, and makes the background transparent
		// so that a first Open is allowed.
		rectTransform = mainContainer.GetComponent<RectTransform>();
		aux = rectTransform.sizeDelta;
		aux.y = -1f;
		rectTransform.sizeDelta = aux;
		SetFade(0f);
	}

	public void Close()
	{
		if(colorAux.a>0f){
			mainContainer.Play("Close");
			bg.raycastTarget = false;
			loadingIcon.gameObject.SetActive(false);
		}
	}

	public void Open()
	{
		if(colorAux.a==0f){
			mainContainer.Play("Open");
			bg.raycastTarget = true;
		}
	}

	public void HideLoadingIcon()
	{
		loadingIcon.gameObject.SetActive(false);
	}

	public void ShowLoadingIcon()
	{
		loadingIcon.gameObject.SetActive(true);
	}

	public void SetTitle(string title)
	{
		this.title.text = title;
	}

	public void SetDescription(string description)
	{
		this.description.text = description;
	}

	public void SetButton1(string title, System.Action action){
		button1.gameObject.SetActive(true);
		button1.onClick.RemoveAllListeners();
		button1.GetComponentInChildren<Text>().text = title;
		// Listeners are cleared first, so each call replaces the previous callback instead of
		// stacking another one.
		button1.onClick.AddListener(() => {
			action();
			return;
		});

	}

	public void HideButton1()
	{
		button1.gameObject.SetActive(false);
	}

	public void SetButton2(string title, System.Action action){
		button2.gameObject.SetActive(true);
		button2.onClick.RemoveAllListeners();
		button2.GetComponentInChildren<Text>().text = title;
		button2.onClick.AddListener(() => {
			action();
			return;
		});
	}

	/// <summary>
	/// Unlike HideButton1, this also drops the callback.
	/// </summary>
	public void HideButton2 ()
	{
		button2.onClick.RemoveAllListeners();
		button2.gameObject.SetActive(false);
	}

	public void SetFade(float fade)
	{
		colorAux = bg.color;
		colorAux.a = fade;
		bg.color = colorAux;
	}

}
