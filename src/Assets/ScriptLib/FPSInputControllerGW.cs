/*
 * Forwards walk speed and permission to jswalk and jscanwalk via SendMessage, dropping repeated
 * values.
 */
using UnityEngine;

public class FPSInputControllerGW : MonoBehaviour
{

	
	public FPSInputControllerGW() :base()	{}
	

	bool notified;
	float lf;
	bool lb;

	private static bool trace=false;

	void Awake ()
	{
		SendMessage("jswalk",lf);
		SendMessage("jscanwalk",lb);
	}
	
	public void walk (float f)
	{
		
		// The notified flag is shared with canwalk, so a send from either suppresses repeats in
		// both.
		if (f!=lf) {notified=false;}
		
		if (!notified) {
			if (trace){
				Debug.Log("walk:"+f);
			}
			SendMessage("jswalk",f);
			lf=f;
			notified=true;
		}
	}

	public void canwalk (bool b)
	{
		
		if (b!=lb) {notified=false;}
		
		if (!notified) {
			if (trace){
				Debug.Log("canwalk:"+b);
			}
			SendMessage("jscanwalk",b);
			lb=b;
			notified=true;
		}
	}
}
