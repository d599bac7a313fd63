/*
 * A dice version of ObjectController, with its own singleton, that aims and rolls the dice by
 * dragging. A press records the start point, and while the button is held a LineRenderer draws
 * from that point to the pointer. Releasing turns the drag into a direction and a strength that
 * are passed to every die. DoDisable also clears the press and hides the line, so any drag in
 * progress is dropped.
 */
using UnityEngine;

public class DiceController : ObjectController
{
    protected new static DiceController _singleton;

    /// <summary>
    /// Taken from the same GameObject in Start; DoDisable and DetectSwipe both assume it is there.
    /// </summary>
    private LineRenderer lineRenderer;

    private Vector2 _firstPressPos;
    private Vector2 _secondPressPos;
    private Vector2 _currentSwipe;

    private bool pressed;
    /// <summary>
    /// A world point used only to place the aiming line's ends.
    /// </summary>
    private Vector3 aimPoint;

    public new static DiceController Instance
    {
        get
        {
            if (!InstanceExists())
            {
                var instance = FindObjectOfType<DiceController>();
                if (instance == null)
                    instance = CreateInstance();

                _singleton = instance;
            }

            // returns the singleton
            return _singleton;
        }
        set { _singleton = value; }
    }

    public new static DiceController CreateInstance()
    {
        return
            new GameObject("---- " + typeof(DiceController).Name + " ----", typeof(DiceController))
                .GetComponent<DiceController>();
    }

    private static bool InstanceExists()
    {
        return _singleton != null;
    }

    private void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        Initialize();
    }

    private void Update()
    {
        base.Update();
        DetectSwipe();
    }

    public static ControllerStatus ControllerStatus
    {
        get { return Instance._controllerStatus; }
        private set { Instance._controllerStatus = value; }
    }

    public static void DoEnable()
    {
        if (ControllerStatus == ControllerStatus.Off) Instance._DoEnable();
    }

    public static void DoDisable()
    {
        // These reset steps run before the status check, so they happen even when the controller
        // is already Off.
        Instance.pressed = false;
        Instance.lineRenderer.enabled = false;
        if (ControllerStatus == ControllerStatus.On) Instance._DoDisable();
    }

    public override void DoToss()
    {
    }


    private void DetectSwipe()
    {
        // Mouse input is ignored while the controller is Off.
        if (ControllerStatus == ControllerStatus.Off) return;

        if (Input.GetMouseButtonDown(0))
        {
            if (!pressed)
            {
                _firstPressPos = Input.mousePosition;


                aimPoint = _firstPressPos;
                // ScreenToWorldPoint takes z as the distance from the camera, so the line lies 26
                // world units in front of the main camera.
                aimPoint.z = 26f;
                aimPoint = Camera.main.ScreenToWorldPoint(aimPoint);
                lineRenderer.SetPosition(0, aimPoint);
            }

            // The start point is recorded only when no press is already in progress.
            pressed = true;
        }

        //Touch
        if (pressed)
        {
            // Each frame while held, the line's end follows the pointer.
            if (!lineRenderer.enabled) lineRenderer.enabled = true;

            aimPoint = Input.mousePosition;
            aimPoint.z = 26f;
            aimPoint = Camera.main.ScreenToWorldPoint(aimPoint);
            lineRenderer.SetPosition(1, aimPoint);
        }
        else
        {
            if (lineRenderer.enabled)
                lineRenderer.enabled = false;
        }


        if (Input.GetMouseButtonUp(0))
        {
            // A release with no press started while the controller was on does nothing.
            if (!pressed) return;

            pressed = false;
            _secondPressPos = Input.mousePosition;

            //create vector from the two points
            _currentSwipe = new Vector3(_secondPressPos.x - _firstPressPos.x, _secondPressPos.y - _firstPressPos.y);


            // Drags of one pixel or less are treated as taps and roll nothing.
            if (_currentSwipe.magnitude <= 1) return;
            // Strength is the drag length over two thirds of the longer screen side, using integer
            // division. On 1920x1080 the divisor is 1280, so a 640-pixel drag gives 0.5.
            float force = _currentSwipe.magnitude / (Screen.width  > Screen.height ? Screen.width / 3 * 2 : Screen.height /3 * 2);

            // normalize the 2d vector
            _currentSwipe.Normalize();

            pressed = false;
            // A roll happens only here, because DoToss is empty for dice.
            DoRoll(_currentSwipe.normalized, force);
        }
    }

    private void DoRoll(Vector3 direction, float force)
    {
        // The foreach casts each item, so objList must hold only Dice, which means objectPrefab
        // must be a Dice.
        foreach (Dice obj in objList)
            obj.Throw(direction, force);
    }
}
