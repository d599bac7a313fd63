using UnityEngine;

/// <summary>
/// One player's life. targetLife is the pending change while isUpdating is false, and the life to
/// reach while it is true.
/// </summary>
public class LifeController : MonoBehaviour
{
	public PlayerNumber playerNumber;
	public int currentLife;
	public int targetLife;
	public bool isUpdating;
	public bool isTyping;
	/// <summary>
	/// One prefab per SkinType, indexed by its value.
	/// </summary>
	public GameObject[] skins;
	public float updateTime = 1f;

	private SkinController skinController;
	private float shownLife;
	private float lifeSpeed;

	private AppData appData
	{
		get { return Singleton<AppController>.Instance.appData; }
	}

	void Start()
	{
		if (playerNumber > appData.numberOfPlayers)
		{
			gameObject.SetActive(false);
			return;
		}

		currentLife = appData.startLife;

		skinController = Instantiate(skins[(int)GetSkin()], transform).GetComponent<SkinController>();
	}

	SkinType GetSkin()
	{
		switch (playerNumber)
		{
			case PlayerNumber.Two:
				return appData.currentPlayer2Skin;
			case PlayerNumber.Three:
				return appData.currentPlayer3Skin;
			case PlayerNumber.Four:
				return appData.currentPlayer4Skin;
			default:
				return appData.currentSkin;
		}
	}

	void Update()
	{
		if (isUpdating)
		{
			shownLife = Mathf.MoveTowards(shownLife, targetLife, lifeSpeed * Time.deltaTime);
			currentLife = Mathf.RoundToInt(shownLife);

			if (currentLife == targetLife)
			{
				isUpdating = false;
				targetLife = 0;
			}
		}

		skinController.SetLifeValue(currentLife);
	}

	public void AddValue(int value)
	{
		if (isUpdating)
			return;

		targetLife += value;
	}

	public void ApplyValue()
	{
		if (isUpdating)
			return;

		UpdateTo(Mathf.Max(currentLife + targetLife, 0));
	}

	public void CancelValue()
	{
		if (isUpdating)
			return;

		targetLife = 0;
	}

	/// <summary>
	/// Counts currentLife to the given life in about updateTime seconds.
	/// </summary>
	void UpdateTo(int life)
	{
		targetLife = life;
		shownLife = currentLife;
		lifeSpeed = Mathf.Abs(targetLife - currentLife) / updateTime;
		isUpdating = true;
	}

	void StartCustomType()
	{
		if (isUpdating)
			return;

		isTyping = true;

		Singleton<Calculator>.Instance.StartTyping(value =>
		{
			targetLife += value;
			isTyping = false;
		}, value =>
		{
			targetLife -= value;
			isTyping = false;
		}, () =>
		{
			isTyping = false;
		}, "-", "+");
	}

	void Divide()
	{
		if (isUpdating)
			return;

		targetLife = currentLife / 2 - currentLife;
	}

	void Multiply()
	{
		if (isUpdating)
			return;

		targetLife = currentLife;
	}

	void Restore()
	{
		// No has an action of its own, so that Escape runs it rather than Yes.
		PopUp.Show((int)playerNumber + 1, "Go back to the starting life of " + appData.startLife + "?", "Restore", "Yes", () =>
		{
			UpdateTo(appData.startLife);
		}, "No", () => { });
	}

	void ShowHelpWindow()
	{
		Singleton<HELPWindow>.Instance.Show();
	}

	public void ToggleLock()
	{
		appData.lockControllers[(int)playerNumber] = !appData.lockControllers[(int)playerNumber];
		appData.Save();
	}
}
