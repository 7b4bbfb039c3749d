/*
 * Holds four nested setting view models as observable properties (sound and music enabled, sound
 * and music volume) and two bool-argument command signals. Bind creates the signals and the
 * property wrappers, and every accessor depends on it having run, since the wrappers are null
 * until then. ExecuteEnableSound and ExecuteEnableMusic wrap a flag in a command and publish it on
 * the matching signal. Read and Write handle the four nested settings only when the stream
 * deep-serializes. FillCommands and FillProperties describe these members to the framework.
 */
using System.Collections.Generic;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using UnityEngine;
using UniRx;

namespace Draterex
{
    public class AudioSettingsViewModelBase : ViewModel
    {
        /// <summary>
        /// Backing wrappers for the four nested settings, null until Bind assigns them.
        /// </summary>
        P<SettingViewModel> _SoundEnabledProperty;
        P<SettingViewModel> _MusicEnabledProperty;
        P<SettingViewModel> _SoundVolumeProperty;
        P<SettingViewModel> _MusicVolumeProperty;
        /// <summary>
        /// Command signals, also created in Bind.
        /// </summary>
        Signal<EnableSoundCommand> _EnableSound;
        Signal<EnableMusicCommand> _EnableMusic;
        /// <summary>
        /// AudioSettingsViewModelBase's Constructor
        /// </summary>
        public AudioSettingsViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }
        
        public virtual P<SettingViewModel> SoundEnabledProperty
        {
            get { return _SoundEnabledProperty; }
            set { _SoundEnabledProperty = value; }
        }
        
        public virtual P<SettingViewModel> MusicEnabledProperty
        {
            get { return _MusicEnabledProperty; }
            set { _MusicEnabledProperty = value; }
        }
        
        public virtual P<SettingViewModel> SoundVolumeProperty
        {
            get { return _SoundVolumeProperty; }
            set { _SoundVolumeProperty = value; }
        }
        
        public virtual P<SettingViewModel> MusicVolumeProperty
        {
            get { return _MusicVolumeProperty; }
            set { _MusicVolumeProperty = value; }
        }
        
        /// <summary>
        /// Reads and writes pass through the wrapper's Value, so they need Bind to have created
        /// SoundEnabledProperty first; the other three value properties follow the same pattern.
        /// </summary>
        public virtual SettingViewModel SoundEnabled
        {
            get
            {
                return SoundEnabledProperty.Value;
            }
            set
            {
                SoundEnabledProperty.Value = value;
            }
        }
        
        public virtual SettingViewModel MusicEnabled
        {
            get
            {
                return MusicEnabledProperty.Value;
            }
            set
            {
                MusicEnabledProperty.Value = value;
            }
        }
        
        public virtual SettingViewModel SoundVolume
        {
            get
            {
                return SoundVolumeProperty.Value;
            }
            set
            {
                SoundVolumeProperty.Value = value;
            }
        }
        
        public virtual SettingViewModel MusicVolume
        {
            get
            {
                return MusicVolumeProperty.Value;
            }
            set
            {
                MusicVolumeProperty.Value = value;
            }
        }
        
        public virtual Signal<EnableSoundCommand> EnableSound
        {
            get { return _EnableSound; }
            set { _EnableSound = value; }
        }
        
        public virtual Signal<EnableMusicCommand> EnableMusic
        {
            get { return _EnableMusic; }
            set { _EnableMusic = value; }
        }
        
        public override void Bind()
        {
            base.Bind();
            // Each wrapper is named after its public property, and the same names are the keys
            // used in Read and Write.
            this.EnableSound = new Signal<EnableSoundCommand>(this);
            this.EnableMusic = new Signal<EnableMusicCommand>(this);
            this._SoundEnabledProperty = new P<SettingViewModel>(this, "SoundEnabled");
            this._MusicEnabledProperty = new P<SettingViewModel>(this, "MusicEnabled");
            this._SoundVolumeProperty = new P<SettingViewModel>(this, "SoundVolume");
            this._MusicVolumeProperty = new P<SettingViewModel>(this, "MusicVolume");
        }

        /// <summary>
        /// Publishes a new EnableSoundCommand carrying the flag. AudioSettingsController calls this
        /// from its setting subscription and once directly at initialization.
        /// </summary>
        public virtual void ExecuteEnableSound(bool argument)
        {
            this.EnableSound.OnNext(new EnableSoundCommand
            {
                Argument = argument
            });
        }
        
        /// <summary>
        /// Same as ExecuteEnableSound, but for music and the EnableMusic signal.
        /// </summary>
        public virtual void ExecuteEnableMusic(bool argument)
        {
            this.EnableMusic.OnNext(new EnableMusicCommand
            {
                Argument = argument
            });
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // Nested settings are read only on deep serialization; with a shallow stream these
            // four properties keep their current values.
            if((stream.DeepSerialize))
            {
                this.SoundEnabled = stream.DeserializeObject<SettingViewModel>("SoundEnabled");
            }
            if((stream.DeepSerialize))
            {
                this.MusicEnabled = stream.DeserializeObject<SettingViewModel>("MusicEnabled");
            }
            if((stream.DeepSerialize))
            {
                this.SoundVolume = stream.DeserializeObject<SettingViewModel>("SoundVolume");
            }
            if((stream.DeepSerialize))
            {
                this.MusicVolume = stream.DeserializeObject<SettingViewModel>("MusicVolume");
            }
        }
        
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            // Mirrors Read: with a shallow stream nothing is written for the nested settings, and
            // only the base class's data is written.
            if((stream.DeepSerialize))
            {
                stream.SerializeObject("SoundEnabled", SoundEnabled);
            }
            if((stream.DeepSerialize))
            {
                stream.SerializeObject("MusicEnabled", MusicEnabled);
            }
            if((stream.DeepSerialize))
            {
                stream.SerializeObject("SoundVolume", SoundVolume);
            }
            if((stream.DeepSerialize))
            {
                stream.SerializeObject("MusicVolume", MusicVolume);
            }
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            // Both commands declare bool as their parameter, matching the Argument field of the
            // command objects.
            list.Add(new ViewModelCommandInfo("EnableSound", this.EnableSound)
            {
                ParameterType = typeof(bool), 
            });
            list.Add(new ViewModelCommandInfo("EnableMusic", this.EnableMusic)
            {
                ParameterType = typeof(bool), 
            });
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // All four entries pass true as the first flag, while the scalar properties in
            // SettingViewModelBase pass false there.
            list.Add(new ViewModelPropertyInfo(this._SoundEnabledProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._MusicEnabledProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._SoundVolumeProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._MusicVolumeProperty, true, false, false, false));
        }
    }
}
