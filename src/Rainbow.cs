/*
 * Scrolls the main texture upward at speed per second and wraps the offset to 0 once it passes 1.
 */
using UnityEngine;

public class Rainbow : MonoBehaviour
{
    public float speed;

    private Renderer renderer;
    private Vector2 aux;

    void Start()
    {
        renderer = GetComponent<Renderer>();
    }

    void Update()
    {
        aux.x = 0;
        aux.y += speed*Time.deltaTime;
        if(aux.y > 1)
            aux.y = 0;
        // Changes the shared material, so every renderer using it scrolls too.
        renderer.sharedMaterial.SetTextureOffset("_MainTex",aux);
    }
}
