/*
 * Pages through a sequence of info screens with a single "next" button, then stops the music and
 * leaves through the "loading" scene. Input is read the same way as on the main menu: the mouse on
 * PC or the first touch on a device. Start swaps in the alternate textures when the language is
 * Chinese.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System;

[Serializable]
public class spt_picmanager : MonoBehaviour
{
    public Texture[] textures;
    public GUITexture next;
    public GameObject[] infos;
    public GUITexture[] texts;
    private Vector2 touchPoint;
    private TouchPhase touchPhase;
    private Vector2 oldPoint;
    private int infoIndex;
    private int i;

    /// <summary>
    /// Only runs when Data.isCh is true, and needs textures to be at least as long as texts. With
    /// any other language the textures set in the scene stay.
    /// </summary>
    public virtual void Start()
    {
        if (Data.isCh)
        {
            i = 0;
            while (i < texts.Length)
            {
                texts[i].texture = textures[i];
                i++;
            }
        }
    }

    public virtual void Update()
    {
        if (Data.runOnPC)
        {
            touchPoint = Input.mousePosition;
            touchPhase = TouchPhase.Canceled;
            if (Input.GetMouseButtonDown(0))
            {
                touchPhase = TouchPhase.Began;
            }
            else if (Input.GetMouseButton(0))
            {
                if (touchPoint == oldPoint)
                {
                    touchPhase = TouchPhase.Stationary;
                }
                else
                {
                    touchPhase = TouchPhase.Moved;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                touchPhase = TouchPhase.Ended;
            }
            if (touchPhase != TouchPhase.Canceled)
            {
                DealControl();
            }
        }
        else if (Input.touchCount > 0)
        {
            touchPoint = Input.touches[0].position;
            touchPhase = Input.touches[0].phase;
            DealControl();
        }
        oldPoint = touchPoint;
    }

    /// <summary>
    /// Advances on a new press of next only. With 3 infos, the first two presses show infos[1] and
    /// then infos[2]. The third press makes infoIndex 3, which is not below 3, so the music stops
    /// and the "loading" scene loads with level index 2.
    /// </summary>
    public virtual void DealControl()
    {
        if (next.HitTest(touchPoint) && touchPhase == TouchPhase.Began)
        {
            infoIndex++;
            if (infoIndex < infos.Length)
            {
                infos[infoIndex - 1].SetActiveRecursively(false);
                infos[infoIndex].SetActiveRecursively(true);
            }
            else
            {
                if (GameObject.Find("music"))
                {
                    GameObject.Find("music").audio.Stop();
                }
                Data.levelIndex = 2;
                Application.LoadLevel("loading");
            }
        }
    }

    public virtual void Main()
    {
    }
}
