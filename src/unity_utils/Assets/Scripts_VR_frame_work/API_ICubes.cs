using UnityEngine;

public class ICube : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector; the value saved in the scene overrides this default of 1.
    /// </summary>
    public int sortingorder = 1;

	// Use this for initialization
	void Start ()
    {
        
	}
	// Update is called once per frame
	void Update ()
    {
	
	}
}
