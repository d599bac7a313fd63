/*
 * Holds the app's saved settings and writes itself back through the Option base: premium flag,
 * player count, four player skins, canvas positions, controller locks and a starting life of 8000.
 * The skin and canvas-position setters save at once, and LoadData reads an instance back through
 * the same base.
 */
using UnityEngine;

[System.Serializable]
public class AppData : Option
{
    public bool isPremium;
    public PlayerNumber numberOfPlayers;

    public SkinType _currentSkin;
    public SkinType _currentPlayer2Skin;
    public SkinType _currentPlayer3Skin;
    public SkinType _currentPlayer4Skin;
    public CanvasPosition[] _canvasPositions;
    public bool isVolumeOn;
    public bool[] _lockControllers;

    public int startLife = 8000;

    /// <summary>
    /// Always returns four slots. A null or shorter stored array is replaced outright, which loses
    /// its old entries, and assigning through this setter does not save.
    /// </summary>
    public bool[] lockControllers
    {
        get
        {
            if (_lockControllers == null || _lockControllers.Length < 4)
            {
                _lockControllers = new bool[4];
            }

            return _lockControllers;
        }
        set
        {
            _lockControllers = value;
        }
    }

    public bool GetProStatus()
    {
        Debug.Log("3.2");
        return isPremium;
    }

	/// <summary>
	/// XmlIgnore keeps these wrappers out of XML serialization, so the underscored fields hold what
	/// gets stored.
	/// </summary>
	[System.Xml.Serialization.XmlIgnore]
    public SkinType currentSkin
    {
        get{ return _currentSkin; }
        set{ _currentSkin = value; Save(); }
    }

    [System.Xml.Serialization.XmlIgnore]
    public SkinType currentPlayer2Skin
    {
        get { return _currentPlayer2Skin; }
        set { _currentPlayer2Skin = value; Save(); }
    }

    [System.Xml.Serialization.XmlIgnore]
    public SkinType currentPlayer3Skin
    {
        get { return _currentPlayer3Skin; }
        set { _currentPlayer3Skin = value; Save(); }
    }

    [System.Xml.Serialization.XmlIgnore]
    public SkinType currentPlayer4Skin
    {
        get { return _currentPlayer4Skin; }
        set { _currentPlayer4Skin = value; Save(); }
    }

    [System.Xml.Serialization.XmlIgnore]
    public CanvasPosition[] CanvasPositions
    {
        get
        {
            // Only a null or empty array is replaced, so a stored array of two entries comes back
            // unchanged. Editing elements does not save; assign the array to save it.
            if (_canvasPositions == null || _canvasPositions.Length <= 0)
            {
                _canvasPositions = new CanvasPosition[4];
            }

            return _canvasPositions;
        }
        set
        {
            _canvasPositions = value;
            Save();
        }
    }

    public void Save()
    {
        Save<AppData>(false, true);
    }

    public static AppData LoadData ()
    {
        return Load<AppData>(false, true);
    }
}
