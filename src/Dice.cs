/*
 * A die with two ways to throw it. The override copies the coin's random-sign spin but lifts the
 * die harder, between startSpeed.y and twice that. The overload turns a swipe direction and
 * strength into an impulse across the ground plane plus a fixed spin.
 */
using UnityEngine;

public class Dice : ThrowableObject
{
    private Vector3 forceAux;

    public override void Throw()
    {
        Initialize();

        // generate input
        float scale = 0.3f * transform.localScale.x;

        force.x = Random.Range(0, 2) == 1 ? -startTorque.x * scale : startTorque.x * scale;
        force.z = Random.Range(0, 2) == 1 ? -startTorque.z * scale : startTorque.z * scale;
        force.y = Random.Range(0, 2) == 1 ? -startTorque.y * scale : startTorque.y * scale;

        // make it spin
        rigidbody.AddTorque(force, ForceMode.Force);

        // make it go up
        force = Vector3.zero;
        // Example: a startSpeed.y of 10 gives an upward force between 10 and 20.
        force.y = Random.Range(startSpeed.y, startSpeed.y * 2);
        rigidbody.AddForce(force, ForceMode.Force);
    }

    /// <summary>
    /// This overload does not call Initialize; it adds to whatever motion the body already has.
    /// </summary>
    public void Throw(Vector3 direction, float force)
    {
        // Mathf.Lerp clamps the input to 0..1, so 0.5 with startSpeed.x of 20 gives 10, and any
        // strength above 1 gives the full 20.
        force = Mathf.Lerp(0, startSpeed.x, force);
        forceAux.x = direction.x * force;
        forceAux.y = 0;
        // The screen's y axis maps to world z, so swiping up pushes the die along +z.
        forceAux.z = direction.y * force;

        // make it spin
        rigidbody.AddTorque(startTorque, ForceMode.Impulse);

        rigidbody.AddForce(forceAux, ForceMode.Impulse);
    }
}
