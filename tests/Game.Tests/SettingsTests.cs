/*
 * Drives a GameWorld through the Garage's settings pop-up and checks the music and sound toggles.
 * The tests check that each toggle is written to the save under its tag key and applied to the
 * MasterAudio playlist volume, the muted "UI" bus and the car sound controller's master volume.
 * Each test builds its own world and reaches the pop-up through OpenSettings. Saved entries
 * outlive Restart, which is how the tests check that a choice persists and how defaults fill a
 * partial save.
 */
using DarkTonic.MasterAudio;
using Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>Settings and audio: saved settings, the music and sound toggles, button sounds.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// These are the keys the toggles save under, so the tests can read, write and delete the
        /// saved values directly.
        /// </summary>
        const string Music = "Settings?tag=music_enabled";
        const string Sound = "Settings?tag=sound_enabled";

        /// <summary>The player opens the settings pop-up from the Garage.</summary>
        static GameWorld OpenSettings(GameWorld w)
        {
            // The first wait lets the Garage settle before its button is tapped, and the second
            // lets the pop-up open before anything on it is read.
            w.Do("wait 1");
            w.Do("tap Menu/Garage/SettingsButton");
            w.Do("wait 1");
            return w;
        }

        static float CarSoundVolume()
        {
            // A masterVolume of 0 on the AudioSettings object's IRDSSoundController is how muted
            // car sounds show up.
            return PlayerCommands.Find("Menu/Settings/AudioSettings").GetComponent<IRDSSoundController>().masterVolume;
        }

        [Fact]
        public void StartWithNoSave_SavesTheDefaultsAndTurnsTheSoundOn()
        {
            var w = OpenSettings(new GameWorld());

            Assert.True(ES2.Load<bool>(Music));
            Assert.True(ES2.Load<bool>(Sound));
            Assert.Equal(1f, MasterAudio.PlaylistMasterVolume);
            Assert.DoesNotContain("UI", MasterAudio.MutedBuses);
            Assert.Contains("Menu/Settings/MusicToggle: on", w.Screen());
        }

        [Fact]
        public void MusicToggledOff_IsSavedAndStaysOffAfterRestart()
        {
            var w = OpenSettings(new GameWorld());

            w.Do("toggle Menu/Settings/MusicToggle off");
            Assert.False(ES2.Load<bool>(Music));
            Assert.Equal(0f, MasterAudio.PlaylistMasterVolume);

            // Restart keeps the save, so the toggle must come back off and the volume stay 0 from
            // the saved false rather than the default.
            w = OpenSettings(w.Restart());
            Assert.Contains("Menu/Settings/MusicToggle: off", w.Screen());
            Assert.Equal(0f, MasterAudio.PlaylistMasterVolume);
        }

        [Fact]
        public void SoundToggledOff_MutesTheUIBusAndTheCarsFromTheNextStart()
        {
            var w = OpenSettings(new GameWorld());

            w.Do("toggle Menu/Settings/SoundToggle off");
            Assert.False(ES2.Load<bool>(Sound));
            Assert.Contains("UI", MasterAudio.MutedBuses);

            w = OpenSettings(w.Restart());
            Assert.Contains("Menu/Settings/SoundToggle: off", w.Screen());
            Assert.Contains("UI", MasterAudio.MutedBuses);
            // The car volume is checked only after the restart, because the sound setting reaches
            // the cars from the next start.
            Assert.Equal(0f, CarSoundVolume());
        }

        [Fact]
        public void Refresh_ReadsTheSaveElseTheDefault()
        {
            var w = OpenSettings(new GameWorld());

            ES2.Save(false, Music);
            // Refreshing after writing false straight to the save shows that the toggle reads the
            // save and not its own earlier state.
            w.Do("call Menu/Settings/MusicToggle SettingToggle.ExecuteRefreshValue");
            Assert.Contains("Menu/Settings/MusicToggle: off", w.Screen());

            // With the key deleted, the same refresh falls back to the default of on.
            ES2.Delete(Music);
            w.Do("call Menu/Settings/MusicToggle SettingToggle.ExecuteRefreshValue");
            Assert.Contains("Menu/Settings/MusicToggle: on", w.Screen());
        }

        [Fact]
        public void ButtonSound_PlaysUpOnlyAfterTheDownSoundHasStopped()
        {
            var w = OpenSettings(new GameWorld());
            // The sounds from opening the pop-up are cleared, so only the hold and the release are
            // compared.
            MasterAudio.SoundsPlayed.Clear();

            w.Do("hold Menu/Settings/Button");
            w.Do("release Menu/Settings/Button");
            // Right after release only ButtonDown has played, because the up sound is held back
            // while the down sound is still playing.
            Assert.Equal(new[] { "ButtonDown" }, MasterAudio.SoundsPlayed);

            w.Do("wait 0.3");
            Assert.Equal(new[] { "ButtonDown", "ButtonUp" }, MasterAudio.SoundsPlayed);
        }

        // The service's rules

        [Fact]
        public void PartialSave_SavedValueWinsAndTheMissingDefaultIsCreatedAndSaved()
        {
            var w = new GameWorld();
            // Sound is saved as false and Music is removed, so the restart meets a save holding
            // only one of the two settings.
            ES2.Save(false, Sound);
            ES2.Delete(Music);

            w = OpenSettings(w.Restart());
            Assert.Contains("Menu/Settings/SoundToggle: off", w.Screen());
            Assert.Contains("Menu/Settings/MusicToggle: on", w.Screen());
            Assert.True(ES2.Load<bool>(Music));
        }
    }
}
