/*
 * Labels a UI Text with the product name and version, and on click switches GameSettings to safe
 * mode and reports it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextVersion : MonoBehaviour {
  public TextVersion() { }
	void Start() {
		GetComponent<Text>().text = Application.productName + " " + Application.version;
	}
	
	public void OnClick() {
	  GameSettings.safeMode();
	  GetComponent<Text>().text = "SAFE MODE Activated";
	}
}
