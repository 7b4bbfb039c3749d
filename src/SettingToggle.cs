/*
 * Binds a UI Toggle to a setting fetched from SettingsService by settingID once the kernel loads.
 * The setting's bool is copied to the toggle, and user changes are saved when they differ from the
 * setting.
 */
using UnityEngine.UI;
using UnityEngine;
using uFrame.IOC;

namespace Draterex
{
public class SettingToggle : SettingToggleBase {

	[Inject]
	[HideInInspector]
	public SettingsService SettingsService;

	public string settingID;
	private Toggle toggle;

	private void Awake(){
		toggle = GetComponent<Toggle>();
	}

	public override void KernelLoaded ()
	{
		base.KernelLoaded ();

		// The view's model is replaced only once the kernel has loaded, which is after the
		// injected SettingsService is available.
		ViewModelObject = SettingsService.GetSetting(settingID, false);
	}

	public void ChangeBoolValue(bool value){
		// Only differing values are written and saved, so a call with the current value, such as
		// one following BoolValueChanged setting toggle.isOn, causes no save.
		if(Setting.BoolValue!=value){
			Debug.Log(name+" value: "+value);
			Setting.BoolValue = value;
			ExecuteSaveValue();
		}
	}

	public override void BoolValueChanged (bool arg1)
	{
		base.BoolValueChanged (arg1);
		// Relies on Awake having found the Toggle component on this GameObject.
		toggle.isOn = arg1;
	}
}
}
