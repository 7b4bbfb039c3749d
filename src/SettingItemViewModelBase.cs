/*
 * Holds one setting item's state as observable properties and its commands as signals. Bind
 * creates all ten objects, so every property and signal is null before it runs. Until then the
 * plain accessors such as BoolValue fail with a NullReferenceException. Views bind to the P<T>
 * objects and push commands into the signals, and SettingItemControllerBase assigns each signal's
 * Action.
 */
using System;
using System.Collections.Generic;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using UnityEngine;
using UniRx;

namespace Draterex
{
    /// <summary>
    /// View model for one settings item: bool, number and string slots, the SettingType choosing the
    /// live one, a load state and an Initiated flag, and commands to change or load the value.
    /// </summary>
    public class SettingItemViewModelBase : ViewModel
    {
        /// <summary>
        /// These backing fields are left null by the constructor and filled in by Bind.
        /// </summary>
        P<bool> _BoolValueProperty;
        P<float> _NumberValueProperty;
        P<string> _StringValueProperty;
        P<SettingType> _SettingTypeProperty;
        P<SettingItemState> _SettingStateProperty;
        P<bool> _InitiatedProperty;
        Signal<ChangeStringValueCommand> _ChangeStringValue;
        Signal<ChangeNumberValueCommand> _ChangeNumberValue;
        Signal<ChangeBoolValueCommand> _ChangeBoolValue;
        Signal<LoadValueCommand> _LoadValue;
        /// <summary>
        /// SettingItemViewModelBase's Constructor
        /// </summary>
        public SettingItemViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }
        
        /// <summary>
        /// Virtual, so a subclass can substitute its own property object; Bind writes the backing
        /// field directly and so never goes through an override of this setter.
        /// </summary>
        public virtual P<bool> BoolValueProperty
        {
            get { return _BoolValueProperty; }
            set { _BoolValueProperty = value; }
        }
        
        public virtual P<float> NumberValueProperty
        {
            get { return _NumberValueProperty; }
            set { _NumberValueProperty = value; }
        }
        
        public virtual P<string> StringValueProperty
        {
            get { return _StringValueProperty; }
            set { _StringValueProperty = value; }
        }
        
        public virtual P<SettingType> SettingTypeProperty
        {
            get { return _SettingTypeProperty; }
            set { _SettingTypeProperty = value; }
        }
        
        public virtual P<SettingItemState> SettingStateProperty
        {
            get { return _SettingStateProperty; }
            set { _SettingStateProperty = value; }
        }
        
        public virtual P<bool> InitiatedProperty
        {
            get { return _InitiatedProperty; }
            set { _InitiatedProperty = value; }
        }
        
        /// <summary>
        /// Reads and writes go straight to BoolValueProperty.Value rather than to a field of its
        /// own, so the property object holds the only copy of the value; the accessors below follow
        /// the same pattern.
        /// </summary>
        public virtual bool BoolValue
        {
            get
            {
                return BoolValueProperty.Value;
            }
            set
            {
                BoolValueProperty.Value = value;
            }
        }
        
        public virtual float NumberValue
        {
            get
            {
                return NumberValueProperty.Value;
            }
            set
            {
                NumberValueProperty.Value = value;
            }
        }
        
        public virtual string StringValue
        {
            get
            {
                return StringValueProperty.Value;
            }
            set
            {
                StringValueProperty.Value = value;
            }
        }
        
        public virtual SettingType SettingType
        {
            get
            {
                return SettingTypeProperty.Value;
            }
            set
            {
                SettingTypeProperty.Value = value;
            }
        }
        
        /// <summary>
        /// SettingState and Initiated are bound by SettingItemViewBase alongside the three values;
        /// SettingType is not bound there.
        /// </summary>
        public virtual SettingItemState SettingState
        {
            get
            {
                return SettingStateProperty.Value;
            }
            set
            {
                SettingStateProperty.Value = value;
            }
        }
        
        public virtual bool Initiated
        {
            get
            {
                return InitiatedProperty.Value;
            }
            set
            {
                InitiatedProperty.Value = value;
            }
        }
        
        /// <summary>
        /// Unlike the property objects, the signals are assigned by Bind through these virtual
        /// setters, so an override of a setter does see the signal Bind creates.
        /// </summary>
        public virtual Signal<ChangeStringValueCommand> ChangeStringValue
        {
            get { return _ChangeStringValue; }
            set { _ChangeStringValue = value; }
        }
        
        public virtual Signal<ChangeNumberValueCommand> ChangeNumberValue
        {
            get { return _ChangeNumberValue; }
            set { _ChangeNumberValue = value; }
        }
        
        public virtual Signal<ChangeBoolValueCommand> ChangeBoolValue
        {
            get { return _ChangeBoolValue; }
            set { _ChangeBoolValue = value; }
        }
        
        public virtual Signal<LoadValueCommand> LoadValue
        {
            get { return _LoadValue; }
            set { _LoadValue = value; }
        }
        
        /// <summary>
        /// Builds the signals and property objects.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            // Each signal, like each property object below, is given this model as its owner.
            this.ChangeStringValue = new Signal<ChangeStringValueCommand>(this);
            this.ChangeNumberValue = new Signal<ChangeNumberValueCommand>(this);
            this.ChangeBoolValue = new Signal<ChangeBoolValueCommand>(this);
            this.LoadValue = new Signal<LoadValueCommand>(this);
            // Each name string equals the C# property that wraps the object, for example
            // "NumberValue" for NumberValueProperty.
            this._BoolValueProperty = new P<bool>(this, "BoolValue");
            this._NumberValueProperty = new P<float>(this, "NumberValue");
            this._StringValueProperty = new P<string>(this, "StringValue");
            this._SettingTypeProperty = new P<SettingType>(this, "SettingType");
            this._SettingStateProperty = new P<SettingItemState>(this, "SettingState");
            // Bind sets no initial values, so no defaults come from this class; each property
            // starts with whatever P<T> holds after construction.
            this._InitiatedProperty = new P<bool>(this, "Initiated");
        }
    }
}
