/*
 * A UI click handler that switches the dice controller on; DoEnable does nothing while it is
 * already on.
 */
using UnityEngine;

public class DiceButton : MonoBehaviour
{
    private Buttons parent;

    private void Awake()
    {
        parent = GetComponentInParent<Buttons>();
    }

    public void Click()
    {
        DiceController.DoEnable();
    }
}
