/*
 * On Start, assigns per-layer culling distances to the camera on this object.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	/// <summary>
	/// Indexed by layer, 32 entries; a zero leaves that layer culled at the far clip plane.
	/// </summary>
	public float[] distances = {
		400,	//0
		400, 	//1
		400, 	//2
		400, 	//3
		400, 	//4
		400, 	//5
		400, 	//6
		400, 	//7
		0, 		//8
		800, 	//9
		0,//10
		0,//11
		0,//12
		0,//13
		0,//14
		0,//15
		0,//16
		0,//17
		0,//18
		0,//19
		0,//20
		0,//21
		0,//22
		0,//23
		0,//24
		0,//25
		0,//26
		0,//27
		0,//28
		0,//29
		0,//30
		0,
	};

	public CameraControl () : base (){}

	void Awake ()
	{

	}

	// Use this for initialization
	void Start () {
		GetComponent<Camera>().layerCullDistances=distances;
	}

	void LateUpdate (){

	}
}
