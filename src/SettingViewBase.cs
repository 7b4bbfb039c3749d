/*
 * Unity view for a single SettingViewModel without any property bindings. When a view model is
 * initialized, the inspector-serialized fields are copied into it: the bool, number and string
 * values, type and ID. The Execute methods publish RefreshValue and SaveValue commands on the
 * setting's signals, with this view's setting as Sender.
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
    public class SettingViewBase : ViewBase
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
            // Every inspector field overwrites the model's value, including SettingID, which
            // SettingsService uses to find the setting and to build its storage tag.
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
            // Adds no bindings of its own, unlike SettingToggleBase.
            base.Bind();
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
            // The Sender given by the caller is replaced with this view's setting before
            // publishing.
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
