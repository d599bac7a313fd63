/*
 * Shows the on sprite for the player-count option whose number equals the menu's playerNumber, and
 * off otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumerOfPlayersButton : MonoBehaviour
{
	public Sprite on;
	public Sprite off;
	public Image asterisk;
	public PlayerNumber number;

	private MenuController menuController;
	private Image image;
	private Button button;
	private Color disabled = new Color(0.36f, 0.36f, 0.36f, 1);

	void Start()
	{
		// GetComponentInChildren also searches this object, so the first Image found is the one
		// swapped.
		image = GetComponentInChildren<Image>();
		button = GetComponentInChildren<Button>();
		menuController = GetComponentInParent<MenuController>();
	}
	
	void FixedUpdate () 
	{	
		if (menuController.playerNumber == number)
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
