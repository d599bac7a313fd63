/*
 * Shows a life value and its color on the first Text found among this object's children.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SkinController : MonoBehaviour
{
    private Text _Life;
    private Text Life
    {
        get
        {
            // Looked up on first use and then cached; while none is found, the search repeats on
            // each access.
            if (_Life == null)
            {
                _Life = GetComponentInChildren<Text>();
            }

            return _Life;
        }
        set
        {
            _Life = value;
        }
    }

    public void SetLifeValue(int value)
    {
        Life.text = value.ToString();
    }
    public void SetLifeColor(Color color) 
    {
        if (Life.color != color)
        {
            Life.color = color;
        }
    }
}
