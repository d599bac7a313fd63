using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A value button: its signed amount goes to the player's pending change.
/// </summary>
public class LifeButtons : MonoBehaviour
{
	public int value;
	/// <summary>
	/// Set by ValueButtonsGroup.
	/// </summary>
	public int childIndex;

	private LifeController parent;

	void Start()
	{
		parent = GetComponentInParent<LifeController>();

		GetComponent<Button>().onClick.AddListener(() =>
		{
			parent.AddValue(value);
		});
	}
}
