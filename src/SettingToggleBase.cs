/*
 * Unity view for a single SettingViewModel, with an optional binding on its BoolValue. When a view
 * model is initialized, the inspector-serialized fields are copied into it. If _BindBoolValue is
 * set, Bind then routes BoolValue changes to the overridable BoolValueChanged. The Execute methods
 * publish RefreshValue and SaveValue commands on the setting's signals, with this view's setting
 * as Sender.
 */
using UnityEngine;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.ECS;
using uFrame.IOC;
using UniRx;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;

namespace Draterex
{
    public class SettingToggleBase : ViewBase
    {
        
        [HideInInspector]
        [SerializeField]
        [UFGroup("View Model Properties")]
        public bool _BoolValue;
        
        [HideInInspector]
        [SerializeField]
        [UFGroup("View Model Properties")]
        public float _NumberValue;
        
        [HideInInspector]
        [SerializeField]
        [UFGroup("View Model Properties")]
        public string _StringValue;
        
        [HideInInspector]
        [SerializeField]
        [UFGroup("View Model Properties")]
        public SettingType _Type;
        
        [HideInInspector]
        [SerializeField]
        [UFGroup("View Model Properties")]
        public string _SettingID;
        
        /// <summary>
        /// FormerlySerializedAs lets Unity load values stored under the name
        /// _BoolValueonlyWhenChanged into this field. The field is passed as the third argument of
        /// BindProperty in Bind.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAs("_BoolValueonlyWhenChanged")]
        [UFGroup("BoolValue")]
        protected bool _BoolValueOnlyWhenChanged;
        
        /// <summary>
        /// Defaults to true; clearing it skips the BoolValue binding, so BoolValueChanged is not
        /// called by this view.
        /// </summary>
        [HideInInspector]
        [UFToggleGroup("BoolValue")]
        public bool _BindBoolValue = true;
        
        public override string DefaultIdentifier
        {
            get
            {
                return base.DefaultIdentifier;
            }
        }
        
        public override System.Type ViewModelType
        {
            get { return typeof(SettingViewModel); }
        }
        
        public SettingViewModel Setting
        {
            // Casts ViewModelObject, which ViewModelType declares as a SettingViewModel.
            get { return (SettingViewModel)ViewModelObject; }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            // Every inspector field overwrites the model's value. For example, a toggle with
            // _BoolValue false starts its model at false, whatever the model held before.
            var vm = ((SettingViewModel)(model));
            vm.BoolValue = this._BoolValue;
            vm.NumberValue = this._NumberValue;
            vm.StringValue = this._StringValue;
            vm.Type = this._Type;
            vm.SettingID = this._SettingID;
        }
        
        /// <summary>
        /// Bind the view to the view model
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            if((_BindBoolValue == true))
            {
                this.BindProperty(Setting.BoolValueProperty, BoolValueChanged, _BoolValueOnlyWhenChanged);
            }
        }

        /// <summary>
        /// Empty here; subclasses override it to react to the bound value.
        /// </summary>
        public virtual void BoolValueChanged(bool arg1)
        {
        }

        public virtual void ExecuteRefreshValue()
        {
            this.Setting.RefreshValue.OnNext(new RefreshValueCommand
            {
                Sender = this.Setting
            });
        }
        
        public virtual void ExecuteSaveValue()
        {
            this.Setting.SaveValue.OnNext(new SaveValueCommand
            {
                Sender = this.Setting
            });
        }
        
        public virtual void ExecuteRefreshValue(RefreshValueCommand command)
        {
            // The overloads that take a command overwrite its Sender with this view's setting
            // before publishing, so a Sender set by the caller is discarded.
            command.Sender = this.Setting;
            this.Setting.RefreshValue.OnNext(command);
        }
        
        public virtual void ExecuteSaveValue(SaveValueCommand command)
        {
            command.Sender = this.Setting;
            this.Setting.SaveValue.OnNext(command);
        }
    }
}
