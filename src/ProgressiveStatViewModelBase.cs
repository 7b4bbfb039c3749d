/*
 * Base view model for one progressive stat, with nine observable values covering levels, progress,
 * costs, a progression type and a cost reference. Bind creates every property object; until it
 * runs the backing fields are null, so any plain accessor throws NullReferenceException. The plain
 * accessors only forward to each property's Value, and nothing here computes a cost or checks a
 * level against a maximum. Read and Write carry all nine values through a serializer stream by
 * name, and FillProperties lists them for the framework. The class has no commands.
 */
using UnityEngine;
using System.Collections.Generic;
using uFrame.Kernel;
using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex {
    /// <summary>
    /// One stat of a progressive actor: its level, the progress made in that level and what the
    /// next level costs. Saved with its Identifier inside the actor's deep JSON.
    /// </summary>
    public class ProgressiveStatViewModelBase : uFrame.MVVM.ViewModel {
        /// <summary>
        /// Each backing field is assigned in Bind; the virtual setter of its Property accessor can
        /// replace it afterwards.
        /// </summary>
        private P<int> _CurrentLevelProperty;

        /// <summary>
        /// MaxLevel, CurrentMaxLevel and CurrentLevel are independent values; nothing in this class
        /// keeps CurrentLevel at or below either maximum, or keeps any of them non-negative.
        /// </summary>
        private P<int> _MaxLevelProperty;

        private P<int> _ProgressInLevelProperty;

        /// <summary>
        /// NextLevelCost is stored, not derived; FirstLevelCost, LastLevelCost and Progression are
        /// never used to compute it here.
        /// </summary>
        private P<int> _NextLevelCostProperty;

        private P<int> _CurrentMaxLevelProperty;

        private P<ProgressionType> _ProgressionProperty;

        private P<int> _FirstLevelCostProperty;

        private P<int> _LastLevelCostProperty;

        /// <summary>
        /// A plain string that may be null; it is written and read back as is.
        /// </summary>
        private P<string> _CostReferenceProperty;

        /// <summary>
        /// Only passes the aggregator on; the properties do not exist until Bind.
        /// </summary>
        public ProgressiveStatViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }

        /// <summary>
        /// A subclass can override these accessors, and the plain properties below and Read follow
        /// the override, but FillProperties still lists the backing fields.
        /// </summary>
        public virtual P<int> CurrentLevelProperty {
            get {
                return _CurrentLevelProperty;
            }
            set {
                _CurrentLevelProperty = value;
            }
        }

        public virtual P<int> MaxLevelProperty {
            get {
                return _MaxLevelProperty;
            }
            set {
                _MaxLevelProperty = value;
            }
        }

        public virtual P<int> ProgressInLevelProperty {
            get {
                return _ProgressInLevelProperty;
            }
            set {
                _ProgressInLevelProperty = value;
            }
        }

        public virtual P<int> NextLevelCostProperty {
            get {
                return _NextLevelCostProperty;
            }
            set {
                _NextLevelCostProperty = value;
            }
        }

        public virtual P<int> CurrentMaxLevelProperty {
            get {
                return _CurrentMaxLevelProperty;
            }
            set {
                _CurrentMaxLevelProperty = value;
            }
        }

        public virtual P<ProgressionType> ProgressionProperty {
            get {
                return _ProgressionProperty;
            }
            set {
                _ProgressionProperty = value;
            }
        }

        public virtual P<int> FirstLevelCostProperty {
            get {
                return _FirstLevelCostProperty;
            }
            set {
                _FirstLevelCostProperty = value;
            }
        }

        public virtual P<int> LastLevelCostProperty {
            get {
                return _LastLevelCostProperty;
            }
            set {
                _LastLevelCostProperty = value;
            }
        }

        public virtual P<string> CostReferenceProperty {
            get {
                return _CostReferenceProperty;
            }
            set {
                _CostReferenceProperty = value;
            }
        }

        public virtual int CurrentLevel {
            get {
                // Throws NullReferenceException if read before Bind has created the property.
                return CurrentLevelProperty.Value;
            }
            set {
                // Any int is accepted, including negatives or a level beyond MaxLevel.
                CurrentLevelProperty.Value = value;
            }
        }

        public virtual int MaxLevel {
            get {
                return MaxLevelProperty.Value;
            }
            set {
                MaxLevelProperty.Value = value;
            }
        }

        public virtual int ProgressInLevel {
            get {
                return ProgressInLevelProperty.Value;
            }
            set {
                ProgressInLevelProperty.Value = value;
            }
        }

        public virtual int NextLevelCost {
            get {
                return NextLevelCostProperty.Value;
            }
            set {
                NextLevelCostProperty.Value = value;
            }
        }

        public virtual int CurrentMaxLevel {
            get {
                return CurrentMaxLevelProperty.Value;
            }
            set {
                CurrentMaxLevelProperty.Value = value;
            }
        }

        public virtual ProgressionType Progression {
            get {
                return ProgressionProperty.Value;
            }
            set {
                // Accepts any ProgressionType value, including casts of ints that name no member.
                ProgressionProperty.Value = value;
            }
        }

        public virtual int FirstLevelCost {
            get {
                return FirstLevelCostProperty.Value;
            }
            set {
                FirstLevelCostProperty.Value = value;
            }
        }

        public virtual int LastLevelCost {
            get {
                return LastLevelCostProperty.Value;
            }
            set {
                LastLevelCostProperty.Value = value;
            }
        }

        public virtual string CostReference {
            get {
                return CostReferenceProperty.Value;
            }
            set {
                CostReferenceProperty.Value = value;
            }
        }

        public override void Bind() {
            base.Bind();
            // The name given to each property is the same string used as its key in Read and
            // Write.
            this._CurrentLevelProperty = new P<int>(this, "CurrentLevel");
            this._MaxLevelProperty = new P<int>(this, "MaxLevel");
            this._ProgressInLevelProperty = new P<int>(this, "ProgressInLevel");
            this._NextLevelCostProperty = new P<int>(this, "NextLevelCost");
            this._CurrentMaxLevelProperty = new P<int>(this, "CurrentMaxLevel");
            this._ProgressionProperty = new P<ProgressionType>(this, "Progression");
            this._FirstLevelCostProperty = new P<int>(this, "FirstLevelCost");
            this._LastLevelCostProperty = new P<int>(this, "LastLevelCost");
            this._CostReferenceProperty = new P<string>(this, "CostReference");
        }
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            // Values are read in the same order and under the same keys that Write produces. Each
            // goes through the public setter, so Bind must already have created the property
            // objects.
            this.CurrentLevel = stream.DeserializeInt("CurrentLevel");
            this.MaxLevel = stream.DeserializeInt("MaxLevel");
            this.ProgressInLevel = stream.DeserializeInt("ProgressInLevel");
            this.NextLevelCost = stream.DeserializeInt("NextLevelCost");
            this.CurrentMaxLevel = stream.DeserializeInt("CurrentMaxLevel");
            // The stored int is cast back without a range check; a stored 5 becomes
            // (ProgressionType)5 whether or not a member has that value.
            this.Progression = (ProgressionType)stream.DeserializeInt("Progression");
            this.FirstLevelCost = stream.DeserializeInt("FirstLevelCost");
            this.LastLevelCost = stream.DeserializeInt("LastLevelCost");
            this.CostReference = stream.DeserializeString("CostReference");
        }
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            // Keys here must match Read's; a key renamed on only one side breaks the round trip
            // for that value.
            stream.SerializeInt("CurrentLevel", this.CurrentLevel);
            stream.SerializeInt("MaxLevel", this.MaxLevel);
            stream.SerializeInt("ProgressInLevel", this.ProgressInLevel);
            stream.SerializeInt("NextLevelCost", this.NextLevelCost);
            stream.SerializeInt("CurrentMaxLevel", this.CurrentMaxLevel);
            // Saved as the enum's underlying int.
            stream.SerializeInt("Progression", (int)this.Progression);
            stream.SerializeInt("FirstLevelCost", this.FirstLevelCost);
            stream.SerializeInt("LastLevelCost", this.LastLevelCost);
            stream.SerializeString("CostReference", this.CostReference);
        }
        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModelCommandInfo> list) {
            // Adds no commands beyond the base's.
            base.FillCommands(list);
        }
        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            // Listed from the backing fields in declaration order, with every flag false except
            // the fourth on the enum property.
            list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._CurrentLevelProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._MaxLevelProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._ProgressInLevelProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._NextLevelCostProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._CurrentMaxLevelProperty, false, false, false, false));
            // The fourth flag is set only here, for the enum-typed Progression, as with
            // TransitionType in MenuTransitionViewModelBase.
            list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._ProgressionProperty, false, false, true, false));
            list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._FirstLevelCostProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._LastLevelCostProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._CostReferenceProperty, false, false, false, false));
        }
    }
}
