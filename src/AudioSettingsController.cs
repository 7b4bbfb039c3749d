/*
 * Connects the audio settings view model to MasterAudio. At initialization it silences playlist
 * music and the "UI" bus, then binds the stored "music_enabled" and "sound_enabled" settings. It
 * does this at once if SettingsService is already initialized, otherwise from the service's
 * OnInitialized callback. Each setting's BoolValue changes re-issue EnableMusic or EnableSound
 * commands, and the overrides below turn a flag into playlist volume 0 or 1 or into muting or
 * unmuting the UI bus.
 */
using UniRx;

namespace Draterex
{
    public class AudioSettingsController : AudioSettingsControllerBase
    {
        [uFrame.IOC.Inject]
        public SettingsService SettingsService;

        public override void InitializeAudioSettings(AudioSettingsViewModel viewModel)
        {
            base.InitializeAudioSettings(viewModel);

            // Start silent, with playlist volume 0 and the UI bus muted, so nothing plays before
            // the stored settings are applied.
            DarkTonic.MasterAudio.MasterAudio.PlaylistMasterVolume = 0;

            DarkTonic.MasterAudio.MasterAudio.MuteBus("UI");

            // Setup may not have run yet when this controller initializes, so the apply step is
            // deferred to the service's callback in that case.
            if (SettingsService.Initialized == false)
            {
                SettingsService.OnInitialized += OnInitialized;
            }
            else
            {
                OnInitialized();
            }
        }

        private void OnInitialized()
        {
            // Replaces the view model's MusicEnabled with the service's shared setting instance,
            // so changes made to that setting reach the subscription below.
            AudioSettings.MusicEnabled = SettingsService.GetSetting("music_enabled");

            AudioSettings.MusicEnabled.BoolValueProperty.Subscribe((music_enabled) =>
            {
                AudioSettings.ExecuteEnableMusic(music_enabled);
            });

            // Also applies the current value directly, so audio matches the stored setting right
            // away.
            AudioSettings.ExecuteEnableMusic(AudioSettings.MusicEnabled.BoolValue);

            AudioSettings.SoundEnabled = SettingsService.GetSetting("sound_enabled");

            AudioSettings.SoundEnabled.BoolValueProperty.Subscribe((sound_enabled) =>
            {
                AudioSettings.ExecuteEnableSound(sound_enabled);
            });

            AudioSettings.ExecuteEnableSound(AudioSettings.SoundEnabled.BoolValue);

        }

        public override void EnableSound(AudioSettingsViewModel viewModel, bool arg)
        {
            base.EnableSound(viewModel, arg);

            // Only the "UI" bus is touched: false mutes it, true unmutes it.
            if (arg == false)
            {
                DarkTonic.MasterAudio.MasterAudio.MuteBus("UI");
            }
            else
            {
                DarkTonic.MasterAudio.MasterAudio.UnmuteBus("UI");
            }
        }

        public override void EnableMusic(AudioSettingsViewModel viewModel, bool arg)
        {
            base.EnableMusic(viewModel, arg);
            // Music is either on at full playlist volume 1 or off at 0; no value in between is set
            // here.
            if (arg)
            {
                DarkTonic.MasterAudio.MasterAudio.PlaylistMasterVolume = 1;
            }
            else
            {
                DarkTonic.MasterAudio.MasterAudio.PlaylistMasterVolume = 0;
            }
        }
    }
}
