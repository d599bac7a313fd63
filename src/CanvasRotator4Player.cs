/*
 * Each button click turns this object by rotationDegree about its local z axis, and a coroutine
 * eases it there over several frames.
 */
using UnityEngine;

public class CanvasRotator4Player : MonoBehaviour
{
    public float rotationDegree;
    public float rotationSpeed;

    public UnityEngine.UI.Button button;
    bool isRotating;
    Vector3 destinyRotation;
    Vector3 aux;

    void Start()
    {

        button.onClick.AddListener(() => Rotate());
    }

    void Rotate()
    {
        // Clicks during a spin are ignored, so targets never stack.
        if (isRotating)
            return;

        destinyRotation = transform.localRotation.eulerAngles;
        destinyRotation.z += rotationDegree;
        StopAllCoroutines();
        StartCoroutine(StartSpinning());
    }

    System.Collections.IEnumerator StartSpinning()
    {
        isRotating = true;

        float t = 0;
        aux = transform.localRotation.eulerAngles;
        while (t < 1)
        {
            // Lerping from the moving angle with a growing t eases the turn out. At a
            // rotationSpeed of 2 it ends in about half a second, then snaps to the target.
            aux = Vector3.Lerp(aux, destinyRotation, t);
            t += Time.deltaTime * rotationSpeed;
            transform.localRotation = Quaternion.Euler(aux);

            yield return null;
        }

        transform.localRotation = Quaternion.Euler(destinyRotation);
        isRotating = false;
    }


}
