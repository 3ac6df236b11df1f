/*
 * Has empty Update and Main methods.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class spt_title : MonoBehaviour
{
    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
