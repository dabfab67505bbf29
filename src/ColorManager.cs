/*
 * Sets the sibling Camera's background to a random entry of colors, so the list needs at least one
 * color.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorManager : MonoBehaviour
{
    public List<Color> colors = new List<Color>();

    public void resetColor()
    {
        GetComponent<Camera>().backgroundColor = colors[Random.Range(0, colors.Count)];
    }
}
