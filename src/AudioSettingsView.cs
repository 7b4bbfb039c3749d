/*
 * Applies the sound-enabled setting to an IRDSSoundController by setting its master volume to 1 or
 * 0. The value is applied once when the kernel has loaded, and again whenever the bound
 * SoundEnabled setting view model changes. The music, volume and command callbacks only defer to
 * the base or do nothing.
 */
using UnityEngine;


namespace Draterex
{
	public class AudioSettingsView : AudioSettingsViewBase
	{
		public IRDSSoundController soundController;

		private void Awake(){

			// Falls back to a controller on the same GameObject only when none was assigned in the
			// inspector.
			if(soundController == null){
				soundController = GetComponent<IRDSSoundController>();
			}
		}

		public override void SoundEnabledChanged (SettingViewModel arg1)
		{
			base.SoundEnabledChanged (arg1);
			// SoundEnabled is null when no setting view was linked in InitializeViewModel, and
			// then the volume is left as it is.
			if(arg1!=null){
				EnableSound(arg1.BoolValue);
			}
		}

		/// <summary>
		/// Volume is all or nothing: true gives 1 and false gives 0, so any level held in
		/// SoundVolume plays no part here.
		/// </summary>
		private void EnableSound(bool arg){
			if(arg){
				soundController.masterVolume = 1f;
			} else {
				soundController.masterVolume = 0f;
			}
		}

		public override void MusicEnabledChanged (SettingViewModel arg1)
		{
			base.MusicEnabledChanged (arg1);
		}

		public override void MusicVolumeChanged (SettingViewModel arg1)
		{
			base.MusicVolumeChanged (arg1);
		}

		public override void SoundVolumeChanged (SettingViewModel arg1)
		{
			base.SoundVolumeChanged (arg1);
		}
		

		public override void EnableMusicExecuted (EnableMusicCommand command)
		{
		}

		public override void EnableSoundExecuted (EnableSoundCommand command)
		{
		}

		public override void KernelLoaded ()
		{
			base.KernelLoaded ();
			// Applies the current value at startup as well as on later changes.
			if(AudioSettings.SoundEnabled!=null){
				EnableSound(AudioSettings.SoundEnabled.BoolValue);
			}
		}
	}
}
