/*
 * Highlights a starting-life option while it matches the menu's lifeStart, polled every physics
 * step.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberOfLifeButton : MonoBehaviour
{
	public Sprite on;
	public Sprite off;
	public int number;
	public Text inputField;

	private MenuController menuController;
	private Image image;

	void Start()
	{
		image = GetComponent<Image>();
		menuController = GetComponentInParent<MenuController>();
	}
	
	void FixedUpdate () 
	{	
		// With a text field the button is on when the field's text equals lifeStart as text;
		// without one it compares the fixed number.
		if (inputField != null)
		{
			if (inputField.text == menuController.lifeStart.ToString())
			{
				if (image.sprite != on)
				{
					image.sprite = on;
				}
			}
			else
			{
				if (image.sprite != off)
				{
					image.sprite = off;
				}
			}
		}
		else if (image != null)
		{
			if (menuController.lifeStart == number)
			{
				
				if (image.sprite != on)
				{
					image.sprite = on;
				}
			}
			else
			{
				if (image.sprite != off)
				{
					image.sprite = off;
				}
			}
		}
	}
}
