using System;
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>Settings and audio: saved settings, the music and sound toggles, button sounds.</summary>
    public class SettingsTests
    {
        const string Music = "Settings?tag=music_enabled";
        const string Sound = "Settings?tag=sound_enabled";

        static float CarSoundVolume()
        {
            return PlayerCommands.Find("Menu/Settings/AudioSettings").GetComponent<IRDSSoundController>().masterVolume;
        }

        [Fact]
        public void StartWithNoSave_SavesTheDefaultsAndTurnsTheSoundOn()
        {
            var w = new GameWorld();

            Assert.True(ES2.Load<bool>(Music));
            Assert.True(ES2.Load<bool>(Sound));
            Assert.Equal(1f, MasterAudio.PlaylistMasterVolume);
            Assert.DoesNotContain("UI", MasterAudio.MutedBuses);
            Assert.Contains("Menu/Settings/MusicToggle: on", w.Screen());
        }

        [Fact]
        public void MusicToggledOff_IsSavedAndStaysOffAfterRestart()
        {
            var w = new GameWorld();

            w.Do("toggle Menu/Settings/MusicToggle off");
            Assert.False(ES2.Load<bool>(Music));
            Assert.Equal(0f, MasterAudio.PlaylistMasterVolume);

            w = w.Restart();
            Assert.Contains("Menu/Settings/MusicToggle: off", w.Screen());
            Assert.Equal(0f, MasterAudio.PlaylistMasterVolume);
        }

        [Fact]
        public void SoundToggledOff_MutesTheUIBusAndTheCarsFromTheNextStart()
        {
            var w = new GameWorld();

            w.Do("toggle Menu/Settings/SoundToggle off");
            Assert.False(ES2.Load<bool>(Sound));
            Assert.Contains("UI", MasterAudio.MutedBuses);

            w = w.Restart();
            Assert.Contains("Menu/Settings/SoundToggle: off", w.Screen());
            Assert.Contains("UI", MasterAudio.MutedBuses);
            Assert.Equal(0f, CarSoundVolume());
        }

        [Fact]
        public void Refresh_ReadsTheSaveElseTheDefault()
        {
            var w = new GameWorld();

            ES2.Save(false, Music);
            w.Do("call Menu/Settings/MusicToggle SettingToggle.ExecuteRefreshValue");
            Assert.Contains("Menu/Settings/MusicToggle: off", w.Screen());

            ES2.Delete(Music);
            w.Do("call Menu/Settings/MusicToggle SettingToggle.ExecuteRefreshValue");
            Assert.Contains("Menu/Settings/MusicToggle: on", w.Screen());
        }

        [Fact]
        public void ButtonSound_PlaysUpOnlyAfterTheDownSoundHasStopped()
        {
            var w = new GameWorld();
            MasterAudio.SoundsPlayed.Clear();

            w.Do("hold Menu/Settings/Button");
            w.Do("release Menu/Settings/Button");
            Assert.Equal(new[] { "ButtonDown" }, MasterAudio.SoundsPlayed);

            w.Do("wait 0.3");
            Assert.Equal(new[] { "ButtonDown", "ButtonUp" }, MasterAudio.SoundsPlayed);
        }

        [Fact]
        public void PartialSave_SavedValueWinsAndTheMissingDefaultIsCreatedAndSaved()
        {
            var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
            ES2.Save(false, Sound);

            var w = new GameWorld(dir);

            Assert.Contains("Menu/Settings/SoundToggle: off", w.Screen());
            Assert.True(ES2.Load<bool>(Music));
        }
    }
}
