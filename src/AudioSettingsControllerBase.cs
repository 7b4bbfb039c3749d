/*
 * Base controller that connects each audio settings view model to this controller. Initializing a
 * view model points its EnableSound and EnableMusic commands at the handlers and adds it to the
 * injected manager; disposing it removes it again. A command flows from the view model's Action to
 * its handler. The handler unpacks the sender and argument and calls the matching virtual method,
 * which is empty here so that a subclass supplies the behavior.
 */
namespace Draterex
{
    using uFrame.MVVM;
    using uFrame.IOC;
    using uFrame.Kernel;
    using UniRx;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Generated controller for the audio settings. It routes EnableSound and EnableMusic, with their
    /// bool argument, to virtual methods.
    /// </summary>
    public class AudioSettingsControllerBase : Controller {
        
        private IViewModelManager _AudioSettingsViewModelManager;
        
        private AudioSettingsViewModel _AudioSettings;
        
        public AudioSettingsControllerBase() {
        }
        
        /// <summary>
        /// Both injections use the name "AudioSettings": the manager collection and the single shared
        /// view model registered by SettingsSystemLoaderBase.
        /// </summary>
        [Inject("AudioSettings")]
        public IViewModelManager AudioSettingsViewModelManager {
            get {
                return this._AudioSettingsViewModelManager;
            }
            set {
                this._AudioSettingsViewModelManager = value;
            }
        }
        
        [Inject("AudioSettings")]
        public AudioSettingsViewModel AudioSettings {
            get {
                return this._AudioSettings;
            }
            set {
                this._AudioSettings = value;
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The view model must be an AudioSettingsViewModel; any other type makes the cast
            // throw.
            this.InitializeAudioSettings(((AudioSettingsViewModel)(viewModel)));
        }
        
        public override ViewModel CreateEmpty() {
            // The new view model shares the controller's event aggregator.
            return new AudioSettingsViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeAudioSettings(AudioSettingsViewModel viewModel) {
            // Each command's Action is set to this controller's handler, so executing the command
            // on the view model runs the handler.
            viewModel.EnableSound.Action = this.EnableSoundHandler;
            viewModel.EnableMusic.Action = this.EnableMusicHandler;
            AudioSettingsViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // This removal mirrors the Add in InitializeAudioSettings, so the manager holds only
            // view models that have not been disposed.
            AudioSettingsViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Both handlers pass the command's Argument through unchanged.
        /// </summary>
        public virtual void EnableSoundHandler(EnableSoundCommand command) {
            // The as-cast yields null when the sender is not an AudioSettingsViewModel, and
            // EnableSound then receives null.
            this.EnableSound(command.Sender as AudioSettingsViewModel, command.Argument);
        }
        
        public virtual void EnableMusicHandler(EnableMusicCommand command) {
            this.EnableMusic(command.Sender as AudioSettingsViewModel, command.Argument);
        }
        
        /// <summary>
        /// Empty here. An override receives the view model and the requested on or off value.
        /// </summary>
        public virtual void EnableSound(AudioSettingsViewModel viewModel, bool arg) {
        }
        
        public virtual void EnableMusic(AudioSettingsViewModel viewModel, bool arg) {
        }
    }
}
