/*
 * A UI click handler that switches the coin controller on; DoEnable does nothing while it is
 * already on.
 */
using UnityEngine;

public class CoinButton : MonoBehaviour
{
    private Buttons parent;

    private void Awake()
    {
        parent = GetComponentInParent<Buttons>();
    }

    public void Click()
    {
        CoinController.DoEnable();
    }
}
