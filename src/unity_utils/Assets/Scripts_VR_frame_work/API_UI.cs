/*
 * Shows this renderer only while a menu or the access bar is open and no dialog runs.
 */
using System;
using UnityEngine;


public class ICubeGazeSrc : MonoBehaviour
{
    Renderer r;

    void Start()
    {
        r = this.gameObject.GetComponent<Renderer>();
    }

    void Update()
    {
        r.enabled = (WEMenuControl.isActive() || FastAccessBarControl.isOn()) && !DialogControl.hasDialog();
    }
}
