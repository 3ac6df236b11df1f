/*
 * Copies the target's x position onto this object every frame, leaving its own y and z unchanged.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class spt_shadow : MonoBehaviour
{
    public Transform targetTf;

    public virtual void Update()
    {
        var targetX = targetTf.position.x;
        var position = transform.position;
        position.x = targetX;
        transform.position = position;
    }

    public virtual void Main()
    {
    }
}
