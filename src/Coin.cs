/*
 * Tosses a coin: after Initialize, it adds a spin torque whose axes each get a random sign, scaled
 * by 0.3 times the x scale, and then an upward force between half of startSpeed.y and all of it.
 */
using UnityEngine;

public class Coin : ThrowableObject
{
    public override void Throw()
    {
        Initialize();

        // generate input
        float scale = 0.3f * transform.localScale.x;
        // The integer Random.Range(0, 2) never returns 2, so each axis is flipped with even odds.
        force.x = Random.Range(0, 2) == 1 ? -startTorque.x * scale : startTorque.x * scale;
        force.z = Random.Range(0, 2) == 1 ? -startTorque.z * scale : startTorque.z * scale;
        force.y = Random.Range(0, 2) == 1 ? -startTorque.y * scale : startTorque.y * scale;

        // make it spin
        rigidbody.AddTorque(force, ForceMode.Force);

        // make it go up
        force = Vector3.zero;

        force.y = Random.Range(startSpeed.y/2, startSpeed.y);
        rigidbody.AddForce(force, ForceMode.Force);
    }
}
