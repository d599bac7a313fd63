/*
 * Turns a button click into a message sent up the hierarchy, chosen by the button's type.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomButtons : MonoBehaviour
{
	public CustomButtonType type;

	private Button button;

	void Start () 
	{
		button = GetComponent<Button>();

		button.onClick.AddListener(() =>
		{
			Click();
		});
	}

	void Click()
	{
		switch(type)
		{
			// Any type without its own case asks the parents to start custom typing.
			default:
			{
				SendMessageUpwards("StartCustomType");
				break;
			}

			case CustomButtonType.Divide:
			{
				SendMessageUpwards("Divide");
				break;
			}
			case CustomButtonType.Multiply:
			{
				SendMessageUpwards("Multiply");
				break;
			}
			case CustomButtonType.Restore:
			{
				SendMessageUpwards("Restore");
				break;
			}
			case CustomButtonType.Help:
			{
				SendMessageUpwards("ShowHelpWindow");
				break;
			}
		}
	}
}
