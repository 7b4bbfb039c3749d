/*
 * Connects a Unity component to a setting item view model. Bind subscribes five empty hooks: the
 * bool, string and number values, the Initiated flag and the load state. The Execute methods work
 * in the other direction. Each wraps the current model and its argument in a command and pushes it
 * onto the model's signal, whose Action SettingItemControllerBase set to its handler. SettingType
 * has no hook here.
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
    /// <summary>
    /// View base for a SettingItemViewModel: binds the item's values and state to empty hooks and
    /// sends its change and load commands.
    /// </summary>
    public class SettingItemViewBase : ViewBase
    {
        public override string DefaultIdentifier
        {
            get
            {
                return base.DefaultIdentifier;
            }
        }
        
        public override System.Type ViewModelType
        {
            get { return typeof(SettingItemViewModel); }
        }
        
        public SettingItemViewModel SettingItem
        {
            // Throws when the bound model is of another type and gives null when none is bound, so
            // the Execute methods need a bound SettingItemViewModel.
            get { return (SettingItemViewModel)ViewModelObject; }
        }
        
        /// <summary>
        /// Bind the view to the view model
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            // Every binding passes false for the only-when-changed argument, unlike
            // RewardedLinkButtonViewBase, which reads it from an inspector flag.
            this.BindProperty(SettingItem.BoolValueProperty, BoolValueChanged, false);
            this.BindProperty(SettingItem.StringValueProperty, StringValueChanged, false);
            this.BindProperty(SettingItem.NumberValueProperty, NumberValueChanged, false);
            this.BindProperty(SettingItem.InitiatedProperty, InitiatedChanged, false);
            this.BindProperty(SettingItem.SettingStateProperty, SettingStateChanged, false);
        }

        public virtual void BoolValueChanged(bool arg1)
        {
        }

        public virtual void StringValueChanged(string arg1)
        {
        }

        public virtual void NumberValueChanged(float arg1)
        {
        }

        public virtual void InitiatedChanged(bool arg1)
        {
        }

        public virtual void SettingStateChanged(SettingItemState arg1)
        {
        }
        
        public virtual void ExecuteChangeStringValue(string arg)
        {
            // Sender is set to the current model so the controller's handler knows which item the
            // change belongs to.
            this.SettingItem.ChangeStringValue.OnNext(new ChangeStringValueCommand
            {
                Sender = this.SettingItem,
                Argument = arg
            });
        }
        
        public virtual void ExecuteChangeNumberValue(float arg)
        {
            this.SettingItem.ChangeNumberValue.OnNext(new ChangeNumberValueCommand
            {
                Sender = this.SettingItem,
                Argument = arg
            });
        }
        
        public virtual void ExecuteChangeBoolValue(bool arg)
        {
            this.SettingItem.ChangeBoolValue.OnNext(new ChangeBoolValueCommand
            {
                Sender = this.SettingItem,
                Argument = arg
            });
        }
        
        public virtual void ExecuteLoadValue()
        {
            // LoadValueCommand carries no Argument, so the controller's LoadValue receives just
            // this model.
            this.SettingItem.LoadValue.OnNext(new LoadValueCommand
            {
                Sender = this.SettingItem
            });
        }
    }
}
