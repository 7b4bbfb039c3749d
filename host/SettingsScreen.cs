using Draterex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The settings screen of the menu scene (Menu/Settings): the AudioSettings view with the car
    /// sound controller it looks up, a SettingToggle for music and one for sound, and a button with
    /// ButtonSound.
    /// </summary>
    public static class SettingsScreen
    {
        public static void Build(GameObject menuRoot)
        {
            var screen = SceneParts.Child(menuRoot, "Settings");

            var audio = SceneParts.Child(screen, "AudioSettings");
            audio.AddComponent<IRDSSoundController>();
            audio.AddComponent<AudioSettingsView>();

            SettingToggle(screen, "MusicToggle", "music_enabled");
            SettingToggle(screen, "SoundToggle", "sound_enabled");

            var button = SceneParts.Button(screen, "Button");
            button.gameObject.AddComponent<EventTrigger>();
            button.gameObject.AddComponent<ButtonSound>();
        }

        private static void SettingToggle(GameObject screen, string name, string settingID)
        {
            var toggle = SceneParts.Add<Toggle>(screen, name);
            var view = toggle.gameObject.AddComponent<SettingToggle>();
            view.settingID = settingID;
            toggle.onValueChanged.AddListener(view.ChangeBoolValue);
        }
    }
}
