/*
 * Base view for the audio settings screen, bound to an AudioSettingsViewModel. Four serialized
 * child views supply the SoundEnabled, MusicEnabled, SoundVolume and MusicVolume setting view
 * models during InitializeViewModel. Bind then subscribes the overridable change callbacks and
 * command-executed callbacks, each gated by its _Bind flag. The Execute methods push EnableSound
 * or EnableMusic commands onto the view model's command streams, with this view's model as sender.
 * Subclasses such as AudioSettingsView override the empty virtual callbacks to react.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using uFrame.And.uScreens;
using uFrame.And.uScreens.Bindings;
using uFrame.And.uScreens.MVVM;
using uFrame.And.uScreens.MVVM.Attributes;
using uFrame.And.uScreens.MVVM.Services;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Attributes;
using uFrame.Build;
using uFrame.IOC;
using uFrame.Serialization;
using uFrame.MVVM.Services;
using uFrame.MVVM.Signals;
using uFrame.MVVM.Bindings;

namespace Draterex {
    public class AudioSettingsViewBase : ViewBase {
        
        /// <summary>
        /// Each of these four child views is expected to hold a SettingViewModel, which
        /// InitializeViewModel fetches into the matching AudioSettings property. A null reference
        /// leaves that property null.
        /// </summary>
        [HideInInspector()]
        [UFGroup("View Model Properties")]
        [SerializeField()]
        public ViewBase _SoundEnabled;
        
        [HideInInspector()]
        [UFGroup("View Model Properties")]
        [SerializeField()]
        public ViewBase _MusicEnabled;
        
        [HideInInspector()]
        [UFGroup("View Model Properties")]
        [SerializeField()]
        public ViewBase _SoundVolume;
        
        [HideInInspector()]
        [UFGroup("View Model Properties")]
        [SerializeField()]
        public ViewBase _MusicVolume;
        
        /// <summary>
        /// When false, Bind skips the SoundEnabled binding, so that binding never calls
        /// SoundEnabledChanged.
        /// </summary>
        [HideInInspector()]
        [UFToggleGroup("SoundEnabled")]
        public bool _BindSoundEnabled = true;
        
        /// <summary>
        /// Passed to BindProperty as its only-when-changed flag. FormerlySerializedAs keeps values
        /// that were saved under the older field name.
        /// </summary>
        [HideInInspector()]
        [UFGroup("SoundEnabled")]
        [SerializeField()]
        [FormerlySerializedAs("_SoundEnabledonlyWhenChanged")]
        protected bool _SoundEnabledOnlyWhenChanged;
        
        [HideInInspector()]
        [UFToggleGroup("MusicEnabled")]
        public bool _BindMusicEnabled = true;
        
        [HideInInspector()]
        [UFGroup("MusicEnabled")]
        [SerializeField()]
        [FormerlySerializedAs("_MusicEnabledonlyWhenChanged")]
        protected bool _MusicEnabledOnlyWhenChanged;
        
        [HideInInspector()]
        [UFToggleGroup("MusicVolume")]
        public bool _BindMusicVolume = true;
        
        [HideInInspector()]
        [UFGroup("MusicVolume")]
        [SerializeField()]
        [FormerlySerializedAs("_MusicVolumeonlyWhenChanged")]
        protected bool _MusicVolumeOnlyWhenChanged;
        
        [HideInInspector()]
        [UFToggleGroup("SoundVolume")]
        public bool _BindSoundVolume = true;
        
        [HideInInspector()]
        [UFGroup("SoundVolume")]
        [SerializeField()]
        [FormerlySerializedAs("_SoundVolumeonlyWhenChanged")]
        protected bool _SoundVolumeOnlyWhenChanged;
        
        /// <summary>
        /// Gates only the EnableMusic command-executed callback; the ExecuteEnableMusic methods
        /// publish commands whatever this flag holds.
        /// </summary>
        [HideInInspector()]
        [UFToggleGroup("EnableMusic")]
        public bool _BindEnableMusic = true;
        
        [HideInInspector()]
        [UFToggleGroup("EnableSound")]
        public bool _BindEnableSound = true;
        
        public override string DefaultIdentifier {
            get {
                return "AudioSettings";
            }
        }
        
        public override System.Type ViewModelType {
            get {
                return typeof(AudioSettingsViewModel);
            }
        }
        
        /// <summary>
        /// Typed access to ViewModelObject; the cast throws if a model of another type is bound.
        /// </summary>
        public AudioSettingsViewModel AudioSettings {
            get {
                return ((AudioSettingsViewModel)(this.ViewModelObject));
            }
        }
        
        /// <summary>
        /// Runs after the base initialization. Each linked child's view model is fetched through
        /// ViewService and cast with as, so a child bound to another model type also yields null.
        /// </summary>
        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            AudioSettingsViewModel casted = ((AudioSettingsViewModel)(model));
            casted.SoundEnabled = (this._SoundEnabled == null) ? null : uFrame.MVVM.Services.ViewService.FetchViewModel(this._SoundEnabled) as SettingViewModel;
            casted.MusicEnabled = (this._MusicEnabled == null) ? null : uFrame.MVVM.Services.ViewService.FetchViewModel(this._MusicEnabled) as SettingViewModel;
            casted.SoundVolume = (this._SoundVolume == null) ? null : uFrame.MVVM.Services.ViewService.FetchViewModel(this._SoundVolume) as SettingViewModel;
            casted.MusicVolume = (this._MusicVolume == null) ? null : uFrame.MVVM.Services.ViewService.FetchViewModel(this._MusicVolume) as SettingViewModel;
        }
        
        /// <summary>
        /// Subscribes four property bindings and two command bindings on AudioSettings, each only
        /// when its _Bind flag is set.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if (this._BindSoundEnabled) {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<SettingViewModel>(this, this.AudioSettings.SoundEnabledProperty, this.SoundEnabledChanged, this._SoundEnabledOnlyWhenChanged);
            }
            if (this._BindMusicEnabled) {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<SettingViewModel>(this, this.AudioSettings.MusicEnabledProperty, this.MusicEnabledChanged, this._MusicEnabledOnlyWhenChanged);
            }
            if (this._BindMusicVolume) {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<SettingViewModel>(this, this.AudioSettings.MusicVolumeProperty, this.MusicVolumeChanged, this._MusicVolumeOnlyWhenChanged);
            }
            if (this._BindSoundVolume) {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<SettingViewModel>(this, this.AudioSettings.SoundVolumeProperty, this.SoundVolumeChanged, this._SoundVolumeOnlyWhenChanged);
            }
            if (this._BindEnableMusic) {
                uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted<EnableMusicCommand>(this, this.AudioSettings.EnableMusic, this.EnableMusicExecuted);
            }
            if (this._BindEnableSound) {
                uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted<EnableSoundCommand>(this, this.AudioSettings.EnableSound, this.EnableSoundExecuted);
            }
        }
        
        /// <summary>
        /// Empty hooks for subclasses, called by the bindings when a property changes or a bound
        /// command has executed.
        /// </summary>
        public virtual void SoundEnabledChanged(SettingViewModel arg1) {
        }
        
        public virtual void MusicEnabledChanged(SettingViewModel arg1) {
        }
        
        public virtual void MusicVolumeChanged(SettingViewModel arg1) {
        }
        
        public virtual void SoundVolumeChanged(SettingViewModel arg1) {
        }
        
        public virtual void EnableMusicExecuted(EnableMusicCommand command) {
        }
        
        public virtual void EnableSoundExecuted(EnableSoundCommand command) {
        }
        
        /// <summary>
        /// Sets Sender before publishing, so handlers of the command can reach the AudioSettings
        /// model.
        /// </summary>
        public virtual void ExecuteEnableSound(EnableSoundCommand command) {
            command.Sender = this.AudioSettings;
            this.AudioSettings.EnableSound.OnNext(command);
        }
        
        public virtual void ExecuteEnableMusic(EnableMusicCommand command) {
            command.Sender = this.AudioSettings;
            this.AudioSettings.EnableMusic.OnNext(command);
        }
        
        /// <summary>
        /// Overload that builds a new command with the given bool as Argument, then publishes it
        /// the same way.
        /// </summary>
        public virtual void ExecuteEnableSound(bool arg) {
            EnableSoundCommand command = new EnableSoundCommand();
            command.Sender = this.AudioSettings;
            command.Argument = arg;
            this.AudioSettings.EnableSound.OnNext(command);
        }
        
        public virtual void ExecuteEnableMusic(bool arg) {
            EnableMusicCommand command = new EnableMusicCommand();
            command.Sender = this.AudioSettings;
            command.Argument = arg;
            this.AudioSettings.EnableMusic.OnNext(command);
        }
    }
}
