/*
 * Makes the child Images flicker: it starts them all transparent, then every 0.2 seconds sets each
 * one to white or clear with even odds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class bolinhasScript : MonoBehaviour {

    List<Image> points;
	// Use this for initialization
	void Start () {
        // GetComponentsInChildren also returns this object's own Image, so the next line removes
        // it and only the children flicker.
        points = GetComponentsInChildren<Image>().ToList();
        points.RemoveAll(a => a == GetComponent<Image>());
        setAllOff();
        // Invoked by its method name as a string, so renaming RandomAll would stop the flicker
        // without a compile error.
        InvokeRepeating("RandomAll", 0, 0.2f);
    }

    private void setAllOff()
    {
        foreach (Image a in points)
        {
            a.color = Color.clear;
        }

    }

    private void RandomAll()
    {
        int i;
        foreach (Image a in points)
        {
            // The integer Random.Range(0, 2) returns 0 or 1, so each dot is on about half the
            // time.
            i = Random.Range(0, 2);
            if( i == 0)
                a.color = Color.white;
            else
                a.color = Color.clear;
        }
    }
}
