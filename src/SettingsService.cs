/*
 * Keeps the in-memory list of SettingViewModels and moves values between them and storage. Saved
 * values live as ES2 tags in the "Settings" file, while JSON from ValueLoaderService supplies each
 * setting's type, default value and choice lists. Setup loads the JSON and creates a setting for
 * every tag already saved. It then creates and immediately saves each default not yet stored, and
 * finally marks the service initialized and fires OnInitialized. GetSetting looks a setting up by
 * ID, RefreshSetting loads the slot that matches its Type (the saved tag first, the default
 * otherwise), and SaveSetting writes that slot back under the same tag.
 */
using System.Collections.Generic;
using System.Linq;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using UniRx;

namespace Draterex
{
    public class SettingsService : SettingsServiceBase
    {
        /// <summary>
        /// Filled only by Setup, so lookups before it return null.
        /// </summary>
        List<SettingViewModel> settings = new List<SettingViewModel>();
        private ES2Data settingData;
        private ES2Data settingTypes;
        private ES2Settings _saveSetting;
        public bool setup = false;
        /// <summary>
        /// Callback type for OnInitialized, which Setup invokes once it finishes.
        /// </summary>
        public delegate void Initialization();

        [uFrame.IOC.Inject]
        public ValueLoaderService ValueLoaderService;
        private string _fileName = "Settings";
        private SimpleJSON.JSONNode defaultSettings;
        private SimpleJSON.JSONNode _settingChoices;
        private bool _initialized;
        public Initialization OnInitialized;

        /// <summary>
        /// The setter ignores its value; only Setup sets _initialized.
        /// </summary>
        public bool Initialized
        {
            get { return _initialized; }
            set { }
        }

        /// <summary>
        /// With refreshValue false, this returns the cached instance as-is, or null if no setting
        /// has that ID. With true, the value is reloaded first.
        /// </summary>
        public SettingViewModel GetSetting(string settingName, bool refreshValue = false)
        {
            SettingViewModel setting = FindSetting(settingName);

            if (!refreshValue)
                return setting;

            if (setting == null)
                return null;

            return RefreshSetting(setting);
        }

        public SimpleJSON.JSONNode GetSettingChoice(string settingName, int index)
        {
            // Returns null when the setting has no choices entry; otherwise it returns element
            // index of that entry's array.
            var settingArray = _settingChoices[settingName];
            if (settingArray != null)
            {
                return settingArray.AsArray[index];
            }
            return null;
        }

        private SettingViewModel FindSetting(string settingName)
        {
            // Returns the first setting whose SettingID equals the name, or null.
            return settings.FirstOrDefault(setting => setting.SettingID == settingName);
        }

        public SettingViewModel RefreshSetting(SettingViewModel setting)
        {
            // Only the slot matching Type is reloaded; the other two keep their values.
            switch (setting.Type)
            {
                case SettingType.Number:
                    setting.NumberValue = LoadNumberValue(setting.SettingID);
                    break;
                case SettingType.String:
                    setting.StringValue = LoadStringValue(setting.SettingID);
                    break;
                case SettingType.Bool:
                    setting.BoolValue = LoadBoolValue(setting.SettingID);
                    break;
            }
            return setting;
        }

        private float LoadNumberValue(string settingName)
        {
            // Each setting is stored under "Settings?tag=" plus its ID, for example
            // "Settings?tag=music_enabled". The JSON default is used only when that tag does not
            // exist.
            if (ES2.Exists(_fileName + "?tag=" + settingName))
            {
                return ES2.Load<float>(_fileName + "?tag=" + settingName);
            }
            // The default comes from defaultSettings[id]["value"], converted to the slot's type.
            return defaultSettings[settingName]["value"].AsFloat;
        }

        private string LoadStringValue(string settingName)
        {
            if (ES2.Exists(_fileName + "?tag=" + settingName))
            {
                return ES2.Load<string>(_fileName + "?tag=" + settingName);
            }
            return defaultSettings[settingName]["value"];
        }

        private bool LoadBoolValue(string settingName)
        {
            if (ES2.Exists(_fileName + "?tag=" + settingName))
            {
                return ES2.Load<bool>(_fileName + "?tag=" + settingName);
            }
            return defaultSettings[settingName]["value"].AsBool;
        }

        private SettingViewModel CreateSetting(string settingName)
        {
            var setting = this.CreateViewModel<SettingViewModel>();
            setting.SettingID = settingName;
            setting.Identifier = settingName;
            var settingType = defaultSettings[settingName]["type"];


            // The JSON "type" string must name a SettingType member exactly, for example "Bool";
            // Enum.Parse throws on an unknown name.
            setting.Type = (SettingType)System.Enum.Parse(typeof(SettingType), (string)settingType);
            // Type must be set before this call, because it chooses which slot receives the saved
            // or default value.
            RefreshSetting(setting);
            return setting;
        }

        public void SaveSetting(SettingViewModel setting, float value)
        {
            ES2.Save(value, _fileName + "?tag=" + setting.SettingID);
        }

        public void SaveSetting(SettingViewModel setting, bool value)
        {
            ES2.Save(value, _fileName + "?tag=" + setting.SettingID);
        }

        public void SaveSetting(SettingViewModel setting, string value)
        {
            ES2.Save(value, _fileName + "?tag=" + setting.SettingID);
        }

        /// <summary>
        /// Dispatches on Type to the overload that writes to the same tag path the Load methods
        /// read.
        /// </summary>
        public void SaveSetting(SettingViewModel setting)
        {
            switch (setting.Type)
            {
                case SettingType.Bool:
                    SaveSetting(setting, setting.BoolValue);
                    break;
                case SettingType.Number:
                    SaveSetting(setting, setting.NumberValue);
                    break;
                case SettingType.String:
                    SaveSetting(setting, setting.StringValue);
                    break;
            }
        }

        public override void Setup()
        {
            base.Setup();

            var loader = ValueLoaderService;

            // Both JSON objects are loaded before any setting is created, because CreateSetting
            // reads defaultSettings.
            defaultSettings = loader.GetObject("Settings");
            _settingChoices = loader.GetObject("SettingsChoices");
            var tagNames = new List<string>();
            if (ES2.Exists(_fileName))
            {
                tagNames.AddRange(ES2.GetTags(_fileName));
            }
            // Every tag already in the file becomes a setting, with its type taken from the
            // defaults.
            if (tagNames.Count > 0)
            {
                foreach (var settingName in tagNames)
                {
                    settings.Add(CreateSetting(settingName));
                }
            }

            var settingsDefs = defaultSettings as SimpleJSON.JSONClass;
            // The count comparison is only a shortcut, because the loop still checks each key. For
            // example, 2 stored tags against 3 defaults creates and saves just the missing one.
            if (tagNames.Count < settingsDefs.keys.Count)
            {
                foreach (var settingName in settingsDefs.keys)
                {
                    if (tagNames.Contains(settingName))
                        continue;
                    var newSetting = CreateSetting(settingName);
                    // Saving the default at once writes its tag, so the next Setup finds this
                    // setting among the stored tags.
                    SaveSetting(newSetting);
                    settings.Add(newSetting);


                }
            }

            // The flag is set before the callback, so handlers see Initialized as true and can
            // call GetSetting.
            _initialized = true;
            if (OnInitialized != null)
            {
                OnInitialized();
            }
        }
    }
}
