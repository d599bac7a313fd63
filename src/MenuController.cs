using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start menu: number of players, starting life and each player's skin, saved on Play.
/// </summary>
public class MenuController : MonoBehaviour
{
	public int lifeStart;
	public PlayerNumber playerNumber;
	/// <summary>
	/// The typed life, compared by its NumberOfLifeButton.
	/// </summary>
	public Text typedLife;

	private PlayerNumber currentPlayer;

	private AppData appData
	{
		get { return Singleton<AppController>.Instance.appData; }
	}

	void Start()
	{
		lifeStart = appData.startLife;
		playerNumber = appData.numberOfPlayers;
	}

	public void SetLifeStart(int life)
	{
		lifeStart = life;
	}

	public void SetPlayerNumber(PlayerNumber number)
	{
		playerNumber = number;
	}

	public void TypeLifeStart()
	{
		Singleton<Calculator>.Instance.StartTyping(life =>
		{
			lifeStart = life;
			typedLife.text = life.ToString();
		});
	}

	public void SetCurrentPlayer(PlayerNumber player)
	{
		currentPlayer = player;
	}

	public PlayerNumber GetCurrentPlayer()
	{
		return currentPlayer;
	}

	/// <summary>
	/// AppData's setters save at once.
	/// </summary>
	public void SetSkin(SkinType skin)
	{
		switch (currentPlayer)
		{
			case PlayerNumber.One:
				appData.currentSkin = skin;
				break;
			case PlayerNumber.Two:
				appData.currentPlayer2Skin = skin;
				break;
			case PlayerNumber.Three:
				appData.currentPlayer3Skin = skin;
				break;
			case PlayerNumber.Four:
				appData.currentPlayer4Skin = skin;
				break;
		}
	}

	public void Play()
	{
		appData.startLife = lifeStart;
		appData.numberOfPlayers = playerNumber;
		appData.Save();

		GlobalController.LoadLevel(1);
	}
}
