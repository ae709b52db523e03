/*
 * Sets the Text component on this object to a given string.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextControl : MonoBehaviour {
	
	private  Text _text;
	
	public UITextControl () : base () {}
	
	void Awake (){
		_text = GetComponent<Text>();
	}
	
	public void setText (string s)
	{
		_text.text=s;
	}
}
