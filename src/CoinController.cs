/*
 * A coin version of ObjectController that keeps its own singleton, found or created on demand. Its
 * static DoEnable and DoDisable change state only from the opposite status. DoToss throws every
 * active coin and then blocks the next toss for 1.5 real-time seconds.
 */
using System.Collections;
using UnityEngine;

public class CoinController : ObjectController
{
    /// <summary>
    /// Hides the inherited static field, so the CoinController instance is stored apart from
    /// Singleton&lt;ObjectController&gt;'s field.
    /// </summary>
    protected new static CoinController _singleton;

    public new static CoinController Instance
    {
        get
        {
            // If nothing is cached yet, it uses any CoinController in the scene, and otherwise
            // creates a GameObject that carries one.
            if (!InstanceExists())
            {
                var instance = FindObjectOfType<CoinController>();
                if (instance == null)
                    instance = CreateInstance();

                _singleton = instance;
            }

            // returns the singleton
            return _singleton;
        }
        set { _singleton = value; }
    }

    public new static CoinController CreateInstance()
    {
        return
            new GameObject("---- " + typeof(CoinController).Name + " ----", typeof(CoinController))
                .GetComponent<CoinController>();
    }

    private static bool InstanceExists()
    {
        return _singleton != null;
    }

    // Use this for initialization
    private void Start()
    {
        // Creates the object list and runs _DoDisable, so the controller starts Off with no coins.
        Initialize();
    }

    // Update is called once per frame
    private void Update()
    {
        // Lets the base class handle the DoAdd and DoRemove flags from the inspector.
        base.Update();
    }

    public static ControllerStatus ControllerStatus
    {
        get { return Instance._controllerStatus; }
        private set { Instance._controllerStatus = value; }
    }

    public static void DoEnable()
    {
        // Reading ControllerStatus goes through Instance, so calling this can create the
        // controller if there is none.
        if (ControllerStatus == ControllerStatus.Off) Instance._DoEnable();
    }

    public static void DoDisable()
    {
        if (ControllerStatus == ControllerStatus.On) Instance._DoDisable();
    }


    // when swipes
    public override void DoToss()
    {
        // CanToss is false during the cooldown, and also before the first _DoEnable sets it.
        if (!CanToss) return;

        foreach (var obj in objList)
            obj.Throw();

        CanToss = false;

        StartCoroutine(Countdown());
    }

    private IEnumerator Countdown()
    {
        // Real-time waiting ignores Time.timeScale, so the cooldown lasts the same while the game
        // is slowed or paused.
        yield return new WaitForSecondsRealtime(1.5f);

        CanToss = true;
    }
}
