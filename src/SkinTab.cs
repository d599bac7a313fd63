/*
 * Tab that selects its player in the parent MenuController when clicked and, each fixed step,
 * shows the on sprite while its player is current and off otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinTab : MonoBehaviour
{
    public Sprite on;
    public Sprite off;
    public Image asterisk;
    public PlayerNumber number;
    private Text text;
    private MenuController parent;
    private Button button;
    private Image image;
    private Color disabled = new Color(0.36f, 0.36f, 0.36f, 1f);

    void Start()
    {
        text = GetComponentInChildren<Text>();
        image = GetComponent<Image>();
        button = GetComponent<Button>();
        parent = GetComponentInParent<MenuController>();

        button.onClick.AddListener(() => { Click(); } );

        // asterisk is optional; when assigned it starts hidden.
        if (asterisk != null)
            asterisk.gameObject.SetActive(false);
    }

    private void Click()
    { 
        parent.SetCurrentPlayer(number);
    }

    void FixedUpdate()
    {
        // Polling the parent keeps every tab in step with the selection without tabs notifying
        // each other.
        if (parent.GetCurrentPlayer() == number)
        {
            if (image.sprite != on)
                image.sprite = on;
        }
        else
        {
            if (image.sprite != off)
                image.sprite = off;
        }
    }
}
