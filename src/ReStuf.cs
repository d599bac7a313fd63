/*
 * Fades an overlay in while either the coin or the dice controller is on, fades it out once both
 * are off, and then deactivates it. The background alpha is capped at the value it had at Start,
 * the single-player element follows targetAlpha directly, and the multiplayer element stays
 * invisible in one-player mode. Cancel switches both controllers off, which starts the fade-out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReStuf : MonoBehaviour
{
    public Image container;
    public float fadeSpeed = 10f;
    public Image multiOut;
    public Image singleOut;

    private Color aux;
    private float maxAlpha;

    private float targetAlpha;

    private void Start()
    {
        // The container's designed alpha becomes the ceiling for its fade.
        maxAlpha = container.color.a;
        targetAlpha = 0;
        // Applies alpha 0 at once so the overlay starts hidden.
        UpdateValues();
    }

    public void Update()
    {
        // Reading either ControllerStatus goes through that controller's Instance, which can
        // create it if it is missing.
        if (CoinController.ControllerStatus != ControllerStatus.Off ||
            DiceController.ControllerStatus != ControllerStatus.Off)
        {
            // Can go past 1 on the last step: a fadeSpeed of 10 at 60 fps adds about 0.17 per
            // frame.
            if (targetAlpha < 1)
            {
                if (!container.gameObject.activeSelf)
                    container.gameObject.SetActive(true);

                targetAlpha += fadeSpeed * Time.deltaTime;
                // Turned on while fading in and left on once full, so the overlay catches pointer
                // input while it is shown.
                container.raycastTarget = true;
                singleOut.raycastTarget = true;
                multiOut.raycastTarget = true;
                UpdateValues();
            }
        }
        else if (targetAlpha > 0)
        {
            // Pointer capture is turned off as soon as the fade-out starts.
            targetAlpha -= fadeSpeed * Time.deltaTime;
            container.raycastTarget = false;
            singleOut.raycastTarget = false;
            multiOut.raycastTarget = false;
            UpdateValues();
        }
        else
        {
            // The container is deactivated only after targetAlpha reaches zero or below.
            if (container.gameObject.activeSelf)
                container.gameObject.SetActive(false);
        }
    }

    private void UpdateValues()
    {
        // bg
        aux = container.color;
        // Example: with maxAlpha at 0.6 and targetAlpha at 0.9, the background stays at 0.6.
        aux.a = Mathf.Clamp(targetAlpha, 0, maxAlpha);
        container.color = aux;

        //out de one
        aux = singleOut.color;
        aux.a = targetAlpha;
        singleOut.color = aux;

        // out de multi
        if (Singleton<AppController>.Instance.appData.numberOfPlayers == PlayerNumber.One)
        {
            aux = multiOut.color;
            aux.a = 0;
            multiOut.color = aux;
        }
        else
        {
            aux = multiOut.color;
            aux.a = targetAlpha;
            multiOut.color = aux;
        }
    }

    public void Cancel()
    {
        // Both are called; coin's DoDisable does nothing when it is already off, while dice's
        // still clears its press and aiming line.
        CoinController.DoDisable();
        DiceController.DoDisable();
    }
}
