/*
 * Passes a key's string up the hierarchy to any AddDigit method, such as the Calculator's.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalculatorButtons : MonoBehaviour
{
	public void Send(string value)
	{
		SendMessageUpwards("AddDigit", value);
	}
}
