using UnityEngine;

/// <summary>
/// The start of the program: holds the settings, loaded from the encrypted file or made new.
/// </summary>
public class AppController : Singleton<AppController>
{
	public AppData appData;

	void Awake()
	{
		appData = AppData.LoadData();

		// A first start, or a file that can't be read, begins from the defaults.
		if (appData == null)
		{
			appData = new AppData();
			appData.Save();
		}
	}
}
