/*
 * Registers the settings system in the container. It registers view model managers and controllers
 * for settings, audio settings and setting items, plus one shared AudioSettings view model under
 * the name "AudioSettings". The AudioSettings, SettingController and AudioSettingsController
 * properties create their instances lazily on first read, so the reads inside Load both create and
 * register them.
 */
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using UniRx;
using UnityEngine;
using Draterex;

namespace Draterex
{
    public class SettingsSystemLoaderBase : uFrame.Kernel.SystemLoader
    {
        AudioSettingsViewModel _AudioSettings;
        [Inject("AudioSettings")]
        public virtual AudioSettingsViewModel AudioSettings
        {
            get
            {
                // Created on first read with the identifier "AudioSettings"; the setter ignores
                // assignments, so this instance is kept.
                if (_AudioSettings == null)
                    _AudioSettings = this.CreateViewModel<AudioSettingsViewModel>("AudioSettings");
                return _AudioSettings;
            }
            set { }
        }
        SettingController _SettingController;
        [Inject()]
        public virtual SettingController SettingController
        {
            get
            {
                // Built by the container on first read, unless a value was already assigned
                // through the setter.
                if (_SettingController == null)
                    _SettingController = Container.CreateInstance(typeof(SettingController)) as SettingController;
                return _SettingController;
            }
            set
            {
                _SettingController = value;
            }
        }
        AudioSettingsController _AudioSettingsController;
        [Inject()]
        public virtual AudioSettingsController AudioSettingsController
        {
            get
            {
                if (_AudioSettingsController == null)
                    _AudioSettingsController = Container.CreateInstance(typeof(AudioSettingsController)) as AudioSettingsController;
                return _AudioSettingsController;
            }
            set
            {
                _AudioSettingsController = value;
            }
        }

        public override void Load()
        {
            // Each view model type gets its manager registered before its controller.
            Container.RegisterViewModelManager<SettingViewModel>(new ViewModelManager<SettingViewModel>());

            Container.RegisterController<SettingController>(this.SettingController);

            Container.RegisterViewModelManager<AudioSettingsViewModel>(new ViewModelManager<AudioSettingsViewModel>());

            Container.RegisterController<AudioSettingsController>(this.AudioSettingsController);

            Container.RegisterViewModelManager<SettingItemViewModel>(new ViewModelManager<SettingItemViewModel>());

            // SettingItemController has no cached property here, so a fresh container-built
            // instance is registered directly.
            Container.RegisterController<SettingItemController>(Container.CreateInstance(typeof(SettingItemController)) as SettingItemController);

            // Registered last, under the same name used as its identifier when it was created.
            Container.RegisterViewModel(AudioSettings, "AudioSettings");

        }
    }
}
