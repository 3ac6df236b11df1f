/*
 * Shakes a GUITexture vertically while the static screenshake amount is positive, and resets it to
 * rest otherwise.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class spt_titlebg : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances and set from outside, such as by the main menu on a missed tap.
    /// Start zeroes it because a static field keeps its value across scene loads.
    /// </summary>
    public static float screenshake;
    public int shakedir = 10;

    public virtual void Start()
    {
        screenshake = 0;
    }

    public virtual void Update()
    {
        if (!(screenshake <= 0))
        {
            // The sign flips every frame. With shakedir 10 and screenshake 0.5, the offset
            // alternates between +5 and −5 pixels while shrinking.
            shakedir *= -1;
            var offsetY = (screenshake * shakedir);
            var inset = guiTexture.pixelInset;
            inset.y = offsetY;
            guiTexture.pixelInset = inset;
            // Decays by 5 per second, so a shake of 0.5 lasts about 0.1 seconds.
            screenshake -= Time.deltaTime * 5;
        }
        else
        {
            var restY = 0;
            var restInset = guiTexture.pixelInset;
            restInset.y = restY;
            guiTexture.pixelInset = restInset;
        }
    }

    public virtual void Main()
    {
    }
}
