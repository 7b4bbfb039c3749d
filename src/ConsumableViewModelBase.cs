/*
 * Describes one consumable as a set of observable properties, including duration, activity state
 * and time, level, item id, type, cost, unlock and availability flags, effect value and
 * description, plus three parameterless commands sent through signals. Bind must run before
 * anything else, since it creates every signal and property that the accessors read. Read and
 * Write store the numeric and boolean fields under fixed keys, with the ConsumableType enum
 * carried as an int. FillCommands and FillProperties list the same members for the framework, in
 * the order they are declared.
 */
using System.Collections.Generic;
using Draterex;
using UnityEngine;
using UnityEngine.UI;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.Serialization;
using uFrame.MVVM.Commands;
using uFrame.MVVM.Services;

namespace Draterex
{
	public class ConsumableViewModelBase : ViewModel {
    
        /// <summary>
        /// Each P&lt;&gt; field is null until Bind; the matching plain property reads or writes its
        /// Value.
        /// </summary>
        private P<int> _DurationProperty;

        private P<bool> _ActiveProperty;

        private P<int> _ActiveTimeProperty;

        private P<int> _LevelProperty;

        private P<int> _ItemIDProperty;

        /// <summary>
        /// Enum-typed, which is why it is cast to and from int when serialized.
        /// </summary>
        private P<ConsumableType> _ConsumableTypeProperty;

        private P<int> _CostProperty;

        private P<bool> _UnlockedProperty;

        private P<bool> _AvailableProperty;

        /// <summary>
        /// Float-valued, so it is stored with SerializeFloat and DeserializeFloat rather than the
        /// int calls.
        /// </summary>
        private P<float> _EffectValueProperty;

        private P<string> _DescriptionProperty;

        /// <summary>
        /// These signals carry command objects with no argument; subscribers receive each command
        /// pushed by the Execute methods.
        /// </summary>
        private Signal<ActivateConsumableCommand> _ActivateConsumable;
        
        private Signal<DeactivateConsumableCommand> _DeactivateConsumable;
        
        private Signal<TrySelectConsumableCommand> _TrySelectConsumable;
        /// <summary>
        /// Passes the aggregator to ViewModel; no property or signal exists until Bind runs.
        /// </summary>
        public ConsumableViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    
        public virtual P<int> DurationProperty
        {
            get { return _DurationProperty; }
            set { _DurationProperty = value; }
        }

        public virtual P<bool> ActiveProperty
        {
            get { return _ActiveProperty; }
            set { _ActiveProperty = value; }
        }

        public virtual P<int> ActiveTimeProperty
        {
            get { return _ActiveTimeProperty; }
            set { _ActiveTimeProperty = value; }
        }

        public virtual P<int> LevelProperty
        {
            get { return _LevelProperty; }
            set { _LevelProperty = value; }
        }

        public virtual P<int> ItemIDProperty
        {
            get { return _ItemIDProperty; }
            set { _ItemIDProperty = value; }
        }

        public virtual P<ConsumableType> ConsumableTypeProperty
        {
            get { return _ConsumableTypeProperty; }
            set { _ConsumableTypeProperty = value; }
        }

        public virtual P<int> CostProperty
        {
            get { return _CostProperty; }
            set { _CostProperty = value; }
        }

        public virtual P<bool> UnlockedProperty
        {
            get { return _UnlockedProperty; }
            set { _UnlockedProperty = value; }
        }

        public virtual P<bool> AvailableProperty
        {
            get { return _AvailableProperty; }
            set { _AvailableProperty = value; }
        }

        public virtual P<float> EffectValueProperty
        {
            get { return _EffectValueProperty; }
            set { _EffectValueProperty = value; }
        }

        public virtual P<string> DescriptionProperty
        {
            get { return _DescriptionProperty; }
            set { _DescriptionProperty = value; }
        }
        
        /// <summary>
        /// Every plain accessor dereferences its wrapper, so using one before Bind throws a
        /// NullReferenceException.
        /// </summary>
        public virtual int Duration 
        {
            get { return DurationProperty.Value; }
            set { DurationProperty.Value = value; }
        }
        
        public virtual bool Active 
        {
            get { return ActiveProperty.Value; }
            set { ActiveProperty.Value = value; }
        }
        
        public virtual int ActiveTime 
        {
            get { return ActiveTimeProperty.Value; }
            set { ActiveTimeProperty.Value = value; }
        }
        
        public virtual int Level 
        {
            get { return LevelProperty.Value; }
            set { LevelProperty.Value = value; }
        }
        
        public virtual int ItemID 
        {
            get { return ItemIDProperty.Value; }
            set { ItemIDProperty.Value = value; }
        }
        
        /// <summary>
        /// Shares its name with the enum type, so Read qualifies its cast with the namespace,
        /// Draterex.ConsumableType, to name the enum unambiguously.
        /// </summary>
        public virtual ConsumableType ConsumableType 
        {
            get { return ConsumableTypeProperty.Value; }
            set { ConsumableTypeProperty.Value = value; }
        }
        
        public virtual int Cost 
        {
            get { return CostProperty.Value; }
            set { CostProperty.Value = value; }
        }
        
        public virtual bool Unlocked 
        {
            get { return UnlockedProperty.Value; }
            set { UnlockedProperty.Value = value; }
        }
        
        public virtual bool Available 
        {
            get { return AvailableProperty.Value; }
            set { AvailableProperty.Value = value; }
        }
        
        public virtual float EffectValue 
        {
            get { return EffectValueProperty.Value; }
            set { EffectValueProperty.Value = value; }
        }
        
        public virtual string Description 
        {
            get { return DescriptionProperty.Value; }
            set { DescriptionProperty.Value = value; }
        }

        public virtual Signal<ActivateConsumableCommand> ActivateConsumable
        {
            get { return _ActivateConsumable; }
            set { _ActivateConsumable = value; }
        }

        public virtual Signal<DeactivateConsumableCommand> DeactivateConsumable
        {
            get { return _DeactivateConsumable; }
            set { _DeactivateConsumable = value; }
        }

        public virtual Signal<TrySelectConsumableCommand> TrySelectConsumable
        {
            get { return _TrySelectConsumable; }
            set { _TrySelectConsumable = value; }
        }

        public override void Bind()
        {
            // The base binding runs before this class creates its own members.
            base.Bind();
            // Signals come first, then one P<> per property, each given its member's name.
            ActivateConsumable = new Signal<ActivateConsumableCommand>(this);
            DeactivateConsumable = new Signal<DeactivateConsumableCommand>(this);
            TrySelectConsumable = new Signal<TrySelectConsumableCommand>(this);
            _DurationProperty = new P<int>(this, "Duration");
            _ActiveProperty = new P<bool>(this, "Active");
            _ActiveTimeProperty = new P<int>(this, "ActiveTime");
            _LevelProperty = new P<int>(this, "Level");
            _ItemIDProperty = new P<int>(this, "ItemID");
            _ConsumableTypeProperty = new P<ConsumableType>(this, "ConsumableType");
            _CostProperty = new P<int>(this, "Cost");
            _UnlockedProperty = new P<bool>(this, "Unlocked");
            _AvailableProperty = new P<bool>(this, "Available");
            _EffectValueProperty = new P<float>(this, "EffectValue");
            _DescriptionProperty = new P<string>(this, "Description");
        }
        /// <summary>
        /// Sends a new, empty ActivateConsumableCommand; like the other two Execute methods, it
        /// sets no Sender.
        /// </summary>
        public virtual void ExecuteActivateConsumable()
        {
            ActivateConsumable.OnNext(new ActivateConsumableCommand());
        }
        
        public virtual void ExecuteDeactivateConsumable()
        {
            DeactivateConsumable.OnNext(new DeactivateConsumableCommand());
        }
        
        /// <summary>
        /// Carries no consumable reference, unlike the manager's SelectConsumable, which passes one
        /// as Argument.
        /// </summary>
        public virtual void ExecuteTrySelectConsumable()
        {
            TrySelectConsumable.OnNext(new TrySelectConsumableCommand());
        }

        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // Reads follow Write's key order; each key must stay identical on both sides for saved
            // data to load back.
            Duration = stream.DeserializeInt("Duration");
            Active = stream.DeserializeBool("Active");
            ActiveTime = stream.DeserializeInt("ActiveTime");
            Level = stream.DeserializeInt("Level");
            ItemID = stream.DeserializeInt("ItemID");
            // Stored as the enum's underlying int; an int with no matching member still casts
            // without error and produces an unnamed enum value.
            ConsumableType = (Draterex.ConsumableType)stream.DeserializeInt("ConsumableType");
            Cost = stream.DeserializeInt("Cost");
            Unlocked = stream.DeserializeBool("Unlocked");
            Available = stream.DeserializeBool("Available");
            EffectValue = stream.DeserializeFloat("EffectValue");
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            // Each value is written under its member's name; renaming a key here needs the same
            // change in Read.
            stream.SerializeInt("Duration", Duration);
            stream.SerializeBool("Active", Active);
            stream.SerializeInt("ActiveTime", ActiveTime);
            stream.SerializeInt("Level", Level);
            stream.SerializeInt("ItemID", ItemID);
            // The cast to int pairs with the cast back in Read.
            stream.SerializeInt("ConsumableType", (int)ConsumableType);
            stream.SerializeInt("Cost", Cost);
            stream.SerializeBool("Unlocked", Unlocked);
            stream.SerializeBool("Available", Available);
            stream.SerializeFloat("EffectValue", EffectValue);
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            // All three commands report typeof(void) as their parameter type, matching commands
            // that carry no argument.
            list.Add(new ViewModelCommandInfo("ActivateConsumable", ActivateConsumable) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("DeactivateConsumable", DeactivateConsumable) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("TrySelectConsumable", TrySelectConsumable) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            // The base entries come first, then one entry per property in declaration order.
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_DurationProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_ActiveProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_ActiveTimeProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_LevelProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_ItemIDProperty, false, false, false, false));
            // Only ConsumableType sets the third flag, as the one enum-typed property; all the
            // others pass four false flags.
            list.Add(new ViewModelPropertyInfo(_ConsumableTypeProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(_CostProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_UnlockedProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_AvailableProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_EffectValueProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_DescriptionProperty, false, false, false, false));
        }
    }
}
