/*
 * Holds a title element for baoliutime seconds and then moves it in one of two ways. When
 * imtheonlyone is true, the element eases its position and scale toward tagetpos. Otherwise it
 * fades out at xiaoshispeed per second and destroys itself.
 */
using UnityEngine;
using System;

[Serializable]
public class spt_titlesp : MonoBehaviour
{
    /// <summary>
    /// Counts down each frame; the main menu sets it to 0 to skip the wait.
    /// </summary>
    public float baoliutime;
    public float xiaoshispeed;
    public bool imtheonlyone;
    public Rect tagetpos;

    public virtual void Update()
    {
        if (!(baoliutime <= 0))
        {
            baoliutime -= Time.deltaTime;
        }
        else
        {
            if (imtheonlyone)
            {
                // Only the x distance decides when to stop easing. Once x is within 0.001, y and
                // the scale are not updated any further.
                if (!(Mathf.Abs(transform.position.x - tagetpos.x) <= 0.001f))
                {
                    // Each frame halves the remaining distance. For example, going from x 0 to 0.5
                    // gives 0.25, then 0.375 and so on, and drops below 0.001 after about 9
                    // frames.
                    var newX = 0.5f * (transform.position.x + tagetpos.x);
                    var positionX = transform.position;
                    positionX.x = newX;
                    transform.position = positionX;
                    var newY = 0.5f * (transform.position.y + tagetpos.y);
                    var positionY = transform.position;
                    positionY.y = newY;
                    transform.position = positionY;
                    var newScaleX = 0.5f * (transform.localScale.x + tagetpos.width);
                    var scaleX = transform.localScale;
                    scaleX.x = newScaleX;
                    transform.localScale = scaleX;
                    var newScaleY = 0.5f * (transform.localScale.y + tagetpos.height);
                    var scaleY = transform.localScale;
                    scaleY.y = newScaleY;
                    transform.localScale = scaleY;
                }
            }
            else
            {
                var newAlpha = (guiTexture.color.a - Time.deltaTime * xiaoshispeed);
                var color = guiTexture.color;
                color.a = newAlpha;
                guiTexture.color = color;
                // Destroyed once alpha reaches zero or below, so the fade never runs again.
                if (!(guiTexture.color.a > 0))
                {
                    UnityEngine.Object.Destroy(gameObject);
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
