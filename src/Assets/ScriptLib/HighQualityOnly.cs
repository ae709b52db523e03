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
			component = GetComponent<Behaviour>();
		}

		GameSettings.Handlers+= new SettingsEventHandler(onSettingChange);
	}

	void Start(){
		set (GameSettings.isHighGfxQ());
	}

	void onSettingChange (SETTING_EVENT e)
	{
		switch (e){
		case SETTING_EVENT.QUALITY_HIGH:
			set(true);
			break;
		case SETTING_EVENT.QUALITY_LOW:
			set(false);
			break;
		}
	}

	void set (bool b)
	{
		this.component.enabled=b;
	}

}
