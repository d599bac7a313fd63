/*
 * Base for physical objects that fade in and out with a dissolve value while their Rigidbody
 * switches between simulated and kinematic. Show and Hide start coroutines that move dissolveValue
 * between 0 and 3 and write it to the material's "_Range" each frame. A finished hide destroys the
 * object. Initialize caches the components, and Start and most setters call it, so setters work
 * before Start runs.
 */
using UnityEngine;
using System.Collections;

public abstract class ThrowableObject : MonoBehaviour {

    public bool IsTemporary;

    protected float dissolveValue;
    protected float dissolveSpeed = 4f;
    protected ObjectVisibilityStatus visibilityStatus;
    protected Renderer renderer;
    protected Rigidbody rigidbody;
    protected Vector3 force;
    protected Vector3 startTorque;
    protected Vector3 startSpeed;

    protected bool Initialized;

    public abstract void Throw ();

    protected void Initialize()
    {
        // This guard lets Initialize run many times safely, since Start and several setters each
        // call it.
        if (Initialized) { return; }
        rigidbody = GetComponent<Rigidbody>();
        renderer = GetComponent<Renderer>();
        dissolveValue = 0;
        Initialized = true;
        renderer.enabled = false;
        visibilityStatus = ObjectVisibilityStatus.Hidden;
    }

    protected void Start()
    {
        Initialize();
    }

    public void Show()
    {
        switch (visibilityStatus)
        {
            case ObjectVisibilityStatus.Hidden:
            case ObjectVisibilityStatus.TurningOff:
                // Stopping the running fade lets a half-finished hide turn around from the current
                // dissolveValue instead of starting again from zero.
                StopAllCoroutines();
                StartCoroutine(ShowObject());
                break;
        }
    }

    protected IEnumerator ShowObject()
    {
        Initialize();
        EnablePhysics();
        visibilityStatus = ObjectVisibilityStatus.TurningOn;
        renderer.enabled = true;
        // At speed 4 and 60 fps, each frame adds about 0.067, so a full fade from 0 takes about
        // 0.75 s.
        while (dissolveValue < 3)
        {
            dissolveValue += dissolveSpeed * Time.deltaTime;
            renderer.material.SetFloat("_Range", dissolveValue);
            yield return null;
        }
        // The value is clamped because the last step usually overshoots 3.
        dissolveValue = 3;
        visibilityStatus = ObjectVisibilityStatus.Shown;
    }

    public void Hide()
    {
        switch (visibilityStatus)
        {
            case ObjectVisibilityStatus.Shown:
            case ObjectVisibilityStatus.TurningOn:
                StopAllCoroutines();
                StartCoroutine(HideObject());
                break;
        }
        // This runs even when no fade starts, so an object that is already hidden is still made
        // kinematic.
        DisablePhysics();
    }

    protected IEnumerator HideObject()
    {
        Initialize();
        DisablePhysics();
        visibilityStatus = ObjectVisibilityStatus.TurningOff;
        while (dissolveValue > 0)
        {
            dissolveValue -= dissolveSpeed * Time.deltaTime;
            renderer.material.SetFloat("_Range", dissolveValue);
            yield return null;
        }
        dissolveValue = 0;
        renderer.enabled = false;
        visibilityStatus = ObjectVisibilityStatus.Hidden;
        // Reaching the end of a hide destroys the GameObject, so it cannot be shown again.
        Destroy(gameObject);
    }

    public void SetPosition(Vector3 position)
    {
        transform.position = position;
    }

    public void SetScale(Vector3 scale)
    {
        Initialize();
        transform.localScale = scale;
        // Only the x scale affects mass: scaling x to 2 turns a mass of 1 into 0.5.
        rigidbody.mass = rigidbody.mass / scale.x;
    }

    protected void EnablePhysics()
    {
        Initialize();
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
    }

    protected void DisablePhysics()
    {
        Initialize();
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
    }

    public void SetTorqueForce(Vector3 force)
    {
        Initialize();
        // The x component doubles as the angular velocity cap, in radians per second.
        rigidbody.maxAngularVelocity = force.x;
        startTorque = force;
    }

    public void SetStartSpeed(Vector3 speed)
    {
        startSpeed = speed;
    }

    public void SetColor(Color color)
    {
        Initialize();
        renderer.material.SetColor("_MainColor", color);
    }
}
