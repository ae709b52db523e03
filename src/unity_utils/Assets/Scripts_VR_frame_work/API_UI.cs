using System;
using UnityEngine;
using Type = System.Type;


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
