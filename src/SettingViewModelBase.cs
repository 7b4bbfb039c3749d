/*
 * Represents one stored setting: an ID, a SettingType, three value slots (bool, number, string)
 * and parameterless RefreshValue and SaveValue signals. SettingsService reads and writes only the
 * slot that matches Type. Bind creates the signals and the property wrappers, and every accessor
 * needs it to have run. Read and Write always handle all five values, keyed by their property
 * names. FillCommands and FillProperties describe these members to the framework.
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
    public class SettingViewModelBase : ViewModel
    {
        /// <summary>
        /// Backing wrappers for the five values, null until Bind assigns them.
        /// </summary>
        P<bool> _BoolValueProperty;
        P<float> _NumberValueProperty;
        P<string> _StringValueProperty;
        P<SettingType> _TypeProperty;
        P<string> _SettingIDProperty;
        Signal<RefreshValueCommand> _RefreshValue;
        Signal<SaveValueCommand> _SaveValue;
        /// <summary>
        /// SettingViewModelBase's Constructor
        /// </summary>
        public SettingViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }
        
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
        
        public virtual P<SettingType> TypeProperty
        {
            get { return _TypeProperty; }
            set { _TypeProperty = value; }
        }
        
        public virtual P<string> SettingIDProperty
        {
            get { return _SettingIDProperty; }
            set { _SettingIDProperty = value; }
        }
        
        /// <summary>
        /// Each value accessor goes through its wrapper's Value, so it needs Bind to have run
        /// first.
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
        
        public virtual SettingType Type
        {
            get
            {
                return TypeProperty.Value;
            }
            set
            {
                TypeProperty.Value = value;
            }
        }
        
        public virtual string SettingID
        {
            get
            {
                return SettingIDProperty.Value;
            }
            set
            {
                SettingIDProperty.Value = value;
            }
        }
        
        public virtual Signal<RefreshValueCommand> RefreshValue
        {
            get { return _RefreshValue; }
            set { _RefreshValue = value; }
        }
        
        public virtual Signal<SaveValueCommand> SaveValue
        {
            get { return _SaveValue; }
            set { _SaveValue = value; }
        }
        
        public override void Bind()
        {
            base.Bind();
            this.RefreshValue = new Signal<RefreshValueCommand>(this);
            this.SaveValue = new Signal<SaveValueCommand>(this);
            // Each wrapper's name is the same string used as its key in Read and Write.
            this._BoolValueProperty = new P<bool>(this, "BoolValue");
            this._NumberValueProperty = new P<float>(this, "NumberValue");
            this._StringValueProperty = new P<string>(this, "StringValue");
            this._TypeProperty = new P<SettingType>(this, "Type");
            this._SettingIDProperty = new P<string>(this, "SettingID");
        }

        /// <summary>
        /// Unlike the view classes' overloads, these publish a command with no Sender set.
        /// </summary>
        public virtual void ExecuteRefreshValue()
        {
            this.RefreshValue.OnNext(new RefreshValueCommand
            {
                
            });
        }
        
        public virtual void ExecuteSaveValue()
        {
            this.SaveValue.OnNext(new SaveValueCommand
            {
                
            });
        }
        
        /// <summary>
        /// Type is stored as its int value, so reordering SettingType members changes how stored
        /// data reads back.
        /// </summary>
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // Every slot is read regardless of Type, each through its property setter.
            this.BoolValue = stream.DeserializeBool("BoolValue");
            this.NumberValue = stream.DeserializeFloat("NumberValue");
            this.StringValue = stream.DeserializeString("StringValue");
            this.Type = (SettingType)stream.DeserializeInt("Type");
            this.SettingID = stream.DeserializeString("SettingID");
        }
        
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            // All five values are written regardless of Type, so the unused value slots are stored
            // too.
            stream.SerializeBool("BoolValue", BoolValue);
            stream.SerializeFloat("NumberValue", NumberValue);
            stream.SerializeString("StringValue", StringValue);
            stream.SerializeInt("Type", (int)Type);
            stream.SerializeString("SettingID", SettingID);
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            // Both commands are registered with void as their parameter type, since they carry no
            // argument.
            list.Add(new ViewModelCommandInfo("RefreshValue", this.RefreshValue)
            {
                ParameterType = typeof(void), 
            });
            list.Add(new ViewModelCommandInfo("SaveValue", this.SaveValue)
            {
                ParameterType = typeof(void), 
            });
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(this._BoolValueProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._NumberValueProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._StringValueProperty, false, false, false, false));
            // Type is the only entry here whose third flag is true.
            list.Add(new ViewModelPropertyInfo(this._TypeProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(this._SettingIDProperty, false, false, false, false));
        }
    }
}
