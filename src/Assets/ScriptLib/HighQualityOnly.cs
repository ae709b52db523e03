/*
 * Switches one Behaviour on or off to follow the graphics quality setting: the one set in the
 * inspector, or else the first other Behaviour on the object. Start applies
 * GameSettings.isHighGfxQ, and each quality event after that reapplies it until the object is
 * destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(Behaviour))]
public class HighQualityOnly : MonoBehaviour
{

	public Behaviour component;
	public HighQualityOnly() : base()
	{
	}

	void Awake() {
		if (component == null) {
			foreach (Behaviour b in GetComponents<Behaviour>()) {
				if (b != this) {
					component = b;
					break;
				}
			}
		}

		GameSettings.Handlers+= new GameSettings.SettingsEventHandler(onSettingChange);
	}

	void OnDestroy() {
		GameSettings.Handlers-= new GameSettings.SettingsEventHandler(onSettingChange);
	}

	void Start(){
		set (GameSettings.isHighGfxQ());
	}

	void onSettingChange (SETTING_EVENT e)
	{
		switch (e){
		case SETTING_EVENT.HIGH_GRAPHICS_QUALITY:
			set(true);
			break;
		case SETTING_EVENT.LOW_GRAPHICS_QUALITY:
			set(false);
			break;
		}
	}

	void set (bool b)
	{
		this.component.enabled=b;
	}

}
