/*
 * Tracks one racer's live state, each part held in its own reactive property: name, position,
 * elapsed time and its text form, race progress, player and active flags, manual-throttle flag,
 * throttle value and the car's world position. Bind creates all ten properties, and until then
 * every accessor, Read and Write hits a null reference. Read and Write move all ten values under
 * keys equal to their names, in one fixed order, so the two methods must be changed together. No
 * commands are defined.
 */
using System.Collections.Generic;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
namespace Draterex
{
    public class RacerViewModelBase : ViewModel {
        
        private P<string> _NameProperty;
        
        /// <summary>
        /// Position is an int and Time a float. Nothing in this class ranks racers or advances the
        /// clock, so both values come from whatever code sets them.
        /// </summary>
        private P<int> _PositionProperty;
        
        private P<float> _TimeProperty;
        
        /// <summary>
        /// TimeAsString is stored separately and is not derived from Time here. Both are
        /// serialized, so they can disagree if only one of them is set.
        /// </summary>
        private P<string> _TimeAsStringProperty;
        
        /// <summary>
        /// RaceProgress is a plain float with no range enforced by this class.
        /// </summary>
        private P<float> _RaceProgressProperty;
        
        private P<bool> _IsPlayerProperty;
        
        private P<bool> _IsActiveProperty;
        
        /// <summary>
        /// ManualThrottle and Throttle are independent properties, and this class does not link the
        /// flag to the value.
        /// </summary>
        private P<bool> _ManualThrottleProperty;
        
        private P<float> _ThrottleProperty;
        
        /// <summary>
        /// A UnityEngine Vector3, stored through the stream's dedicated Vector3 methods rather than
        /// as separate floats.
        /// </summary>
        private P<Vector3> _CarPositionProperty;
        
        public RacerViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual  P<string> NameProperty {
            get {
                return _NameProperty;
            }
            set {
                _NameProperty = value;
            }
        }
        
        public virtual  P<int> PositionProperty {
            get {
                return _PositionProperty;
            }
            set {
                _PositionProperty = value;
            }
        }
        
        public virtual  P<float> TimeProperty {
            get {
                return _TimeProperty;
            }
            set {
                _TimeProperty = value;
            }
        }
        
        public virtual  P<string> TimeAsStringProperty {
            get {
                return _TimeAsStringProperty;
            }
            set {
                _TimeAsStringProperty = value;
            }
        }
        
        public virtual  P<float> RaceProgressProperty {
            get {
                return _RaceProgressProperty;
            }
            set {
                _RaceProgressProperty = value;
            }
        }
        
        public virtual  P<bool> IsPlayerProperty {
            get {
                return _IsPlayerProperty;
            }
            set {
                _IsPlayerProperty = value;
            }
        }
        
        public virtual  P<bool> IsActiveProperty {
            get {
                return _IsActiveProperty;
            }
            set {
                _IsActiveProperty = value;
            }
        }
        
        public virtual  P<bool> ManualThrottleProperty {
            get {
                return _ManualThrottleProperty;
            }
            set {
                _ManualThrottleProperty = value;
            }
        }
        
        public virtual  P<float> ThrottleProperty {
            get {
                return _ThrottleProperty;
            }
            set {
                _ThrottleProperty = value;
            }
        }
        
        public virtual  P<Vector3> CarPositionProperty {
            get {
                return _CarPositionProperty;
            }
            set {
                _CarPositionProperty = value;
            }
        }
        
        /// <summary>
        /// Every plain accessor below forwards to its P object. For example, assigning Throttle =
        /// 0.5f sets ThrottleProperty.Value to 0.5, which anything bound to that property sees.
        /// </summary>
        public virtual string Name {
            get {
                return NameProperty.Value;
            }
            set {
                NameProperty.Value = value;
            }
        }
        
        public virtual int Position {
            get {
                return PositionProperty.Value;
            }
            set {
                PositionProperty.Value = value;
            }
        }
        
        public virtual float Time {
            get {
                return TimeProperty.Value;
            }
            set {
                TimeProperty.Value = value;
            }
        }
        
        public virtual string TimeAsString {
            get {
                return TimeAsStringProperty.Value;
            }
            set {
                TimeAsStringProperty.Value = value;
            }
        }
        
        public virtual float RaceProgress {
            get {
                return RaceProgressProperty.Value;
            }
            set {
                RaceProgressProperty.Value = value;
            }
        }
        
        public virtual bool IsPlayer {
            get {
                return IsPlayerProperty.Value;
            }
            set {
                IsPlayerProperty.Value = value;
            }
        }
        
        public virtual bool IsActive {
            get {
                return IsActiveProperty.Value;
            }
            set {
                IsActiveProperty.Value = value;
            }
        }
        
        public virtual bool ManualThrottle {
            get {
                return ManualThrottleProperty.Value;
            }
            set {
                ManualThrottleProperty.Value = value;
            }
        }
        
        public virtual float Throttle {
            get {
                return ThrottleProperty.Value;
            }
            set {
                ThrottleProperty.Value = value;
            }
        }
        
        public virtual Vector3 CarPosition {
            get {
                return CarPositionProperty.Value;
            }
            set {
                CarPositionProperty.Value = value;
            }
        }
        
        public override void Bind() {
            base.Bind();
            // Created after base.Bind. The names given here match the stream keys that Read and
            // Write use.
            _NameProperty = new P<string>(this, "Name");
            _PositionProperty = new P<int>(this, "Position");
            _TimeProperty = new P<float>(this, "Time");
            _TimeAsStringProperty = new P<string>(this, "TimeAsString");
            _RaceProgressProperty = new P<float>(this, "RaceProgress");
            _IsPlayerProperty = new P<bool>(this, "IsPlayer");
            _IsActiveProperty = new P<bool>(this, "IsActive");
            _ManualThrottleProperty = new P<bool>(this, "ManualThrottle");
            _ThrottleProperty = new P<float>(this, "Throttle");
            _CarPositionProperty = new P<Vector3>(this, "CarPosition");
        }
        
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            // Values are assigned through the public accessors, so loading writes into the same P
            // objects that views are bound to.
            Name = stream.DeserializeString("Name");
            Position = stream.DeserializeInt("Position");
            Time = stream.DeserializeFloat("Time");
            TimeAsString = stream.DeserializeString("TimeAsString");
            RaceProgress = stream.DeserializeFloat("RaceProgress");
            IsPlayer = stream.DeserializeBool("IsPlayer");
            IsActive = stream.DeserializeBool("IsActive");
            ManualThrottle = stream.DeserializeBool("ManualThrottle");
            Throttle = stream.DeserializeFloat("Throttle");
            // Read in the same order Write stores them, Name first through CarPosition last.
            CarPosition = stream.DeserializeVector3("CarPosition");
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            stream.SerializeString("Name", Name);
            stream.SerializeInt("Position", Position);
            stream.SerializeFloat("Time", Time);
            stream.SerializeString("TimeAsString", TimeAsString);
            stream.SerializeFloat("RaceProgress", RaceProgress);
            stream.SerializeBool("IsPlayer", IsPlayer);
            stream.SerializeBool("IsActive", IsActive);
            stream.SerializeBool("ManualThrottle", ManualThrottle);
            stream.SerializeFloat("Throttle", Throttle);
            // The order here mirrors Read. A key renamed on one side only would leave the other
            // side looking for a name that is never written.
            stream.SerializeVector3("CarPosition", CarPosition);
        }
        
        /// <summary>
        /// This method allows you to modify the ViewModel's available commands.  This is primarely used in view designers for determining what can be bound.
        /// </summary>
        /// <param name="list">The command list.</param>
        protected override void FillCommands(System.Collections.Generic.List<ViewModelCommandInfo> list) {
            // No racer commands exist, so the base command list passes through unchanged.
            base.FillCommands(list);
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            // All ten values are registered as plain single values, with every flag false.
            list.Add(new ViewModelPropertyInfo(_NameProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_PositionProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_TimeProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_TimeAsStringProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_RaceProgressProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_IsPlayerProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_IsActiveProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_ManualThrottleProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_ThrottleProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_CarPositionProperty, false, false, false, false));
        }
    }
}
