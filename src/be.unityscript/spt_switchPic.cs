/*
 * Cycles a GUITexture through pics, holding each image for interval seconds. Optionally the alpha
 * is faded up and down within each hold.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class spt_switchPic : MonoBehaviour
{
    public Texture[] pics;
    public float interval = 0.1f;
    public bool gradualChange;
    private float GloTime;
    private int picIndex;

    public virtual void Update()
    {
        GloTime -= Time.deltaTime;
        // On the first frame GloTime is 0, so the index moves straight to 1. pics[0] is only shown
        // after the cycle wraps.
        if (!(GloTime > 0))
        {
            GloTime = interval;
            picIndex++;
            if (picIndex >= pics.Length)
            {
                picIndex = 0;
            }
            guiTexture.texture = pics[picIndex];
        }
        if (gradualChange)
        {
            // GloTime / interval runs from 1 down to 0 during each hold, so alpha rises from 0 to
            // a peak of 0.5 at the midpoint and falls back to 0. For example, with interval 0.1
            // and GloTime 0.05 the alpha is 0.5.
            var alpha = (0.5f - Mathf.Abs((GloTime / interval) - 0.5f));
            var color = guiTexture.color;
            color.a = alpha;
            guiTexture.color = color;
        }
    }

    public virtual void Main()
    {
    }
}
