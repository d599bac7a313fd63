/*
 * Draws a life bar from the parent LifeController's life as a share of the starting life in the
 * app data. Each frame it takes targetLife while the controller is updating and currentLife
 * otherwise. A vertical bar eases a material value called _PercentageCropped toward that share,
 * and a radial bar eases the Image fill during updates and snaps to it the rest of the time.
 */
using UnityEngine;
using UnityEngine.UI;


public class BarraVidaGX : MonoBehaviour {

    LifeController parent;
    RectTransform rect;
    Image image;

    private int vida;
    private int vidaMax;
    private float max;
    private Material mat;

    private float percentVida;
    private float auxPercentage;

    public LifeBarType lifeBarType;

    void Start()
    {
        parent = transform.GetComponentInParent<LifeController>();
        image = GetComponent<Image>();
        rect = transform.GetComponent<RectTransform>();
        max = rect.rect.height;

        // Works on a copy of the material so that changing _PercentageCropped affects only this
        // bar and not other Images that share the material.
        mat = Instantiate(image.material);
        image.material = mat;
    }

    private void Update()
    {
        vidaMax = Singleton<AppController>.Instance.appData.startLife ;
        if (parent.isUpdating)
        {
            // Example: a targetLife of 30 with a starting life of 120 gives 25, which later
            // becomes a fill of 0.25.
            percentVida = 100 * parent.targetLife / vidaMax;
        }
        else
        {
            percentVida = 100 * parent.currentLife / vidaMax;
        }

        switch (lifeBarType) {
            case LifeBarType.Vertical:
                // Moves at most 0.5 per second, so going from empty to full takes two seconds.
                auxPercentage = Mathf.MoveTowards(auxPercentage, percentVida / 100, Time.deltaTime * 0.5f);
                mat.SetFloat("_PercentageCropped", auxPercentage);
                break;

            case LifeBarType.Radial:
                if (parent.isUpdating)
                {
                    image.fillAmount = Mathf.MoveTowards(image.fillAmount, percentVida / 100, Time.deltaTime * 0.5f);
                }
                else
                {
                    image.fillAmount = percentVida / 100;
                }
                break;
        }
    }
}
