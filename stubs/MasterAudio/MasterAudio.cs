// Stand-in for Dark Tonic's Master Audio (plain, no audio device): keeps the bus mutes, the playlist master volume and the sounds played, and prints what a speaker would do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        // How long a played sound's variation stays playing, in real (unscaled) seconds.
        public const float SoundLength = 0.2f;

        static float playlistMasterVolume = 1f;
        public static readonly HashSet<string> MutedBuses = new HashSet<string>();
        public static readonly List<string> SoundsPlayed = new List<string>();

        static MasterAudio()
        {
            FrameLoop.Resetting += () =>
            {
                playlistMasterVolume = 1f;
                MutedBuses.Clear();
                SoundsPlayed.Clear();
            };
        }

        public static float PlaylistMasterVolume
        {
            get { return playlistMasterVolume; }
            set
            {
                playlistMasterVolume = value;
                Console.WriteLine("audio: playlist volume " + value);
            }
        }

        /// <summary>
        /// This records and prints the bus name only; unlike Master Audio, no playing sound on that
        /// bus is silenced.
        /// </summary>
        public static void MuteBus(string busName)
        {
            MutedBuses.Add(busName);
            Console.WriteLine("audio: bus " + busName + " muted");
        }

        public static void UnmuteBus(string busName)
        {
            MutedBuses.Remove(busName);
            Console.WriteLine("audio: bus " + busName + " unmuted");
        }

        /// <summary>
        /// The name is only recorded. The returned variation counts as playing for SoundLength real
        /// seconds, however long the sound itself is.
        /// </summary>
        public static PlaySoundResult PlaySound(string sType)
        {
            SoundsPlayed.Add(sType);
            Console.WriteLine("audio: play " + sType);
            return new PlaySoundResult
            {
                ActingVariation = new SoundGroupVariation(Time.realtimeSinceStartup + SoundLength)
            };
        }
    }

    public class PlaySoundResult
    {
        public SoundGroupVariation ActingVariation;
    }

    public class SoundGroupVariation
    {
        readonly float endTime;

        public SoundGroupVariation(float endTime)
        {
            this.endTime = endTime;
        }

        public bool IsPlaying
        {
            get { return Time.realtimeSinceStartup < endTime; }
        }
    }
}
