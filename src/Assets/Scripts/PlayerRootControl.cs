/*
 * A MonoBehaviour with empty Start and Update, so it runs no logic.
 */
using UnityEngine;

public class PlayerRootControl : MonoBehaviour {

	void Start () {}
	void Update() {}

}
