/*
 * Holds a race reward's experience, gold, finishing position and competitor count as observable
 * integer properties, plus a signal that asks for the reward animation. Bind must run before any
 * int accessor is used, because those accessors read property objects that Bind creates. Read and
 * Write move the four integers through a serializer stream under fixed keys, in the same order.
 * FillCommands and FillProperties describe the signal and the properties to the framework.
 */
namespace Draterex {
    using System.Collections.Generic;
    using uFrame.Kernel;
    using uFrame.MVVM;
    
    
    public class RaceRewardViewModelBase : ViewModel {
        
        /// <summary>
        /// Observable wrappers, null until Bind runs. The plain int accessors below read and write
        /// their Value.
        /// </summary>
        private P<int> _ExpProperty;

        private P<int> _GoldProperty;

        private P<int> _PositionProperty;

        private P<int> _CompetitorsProperty;
        
        private Signal<AnimateRewardCommand> _AnimateReward;
        
        public RaceRewardViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual P<int> ExpProperty {
            get {
                return this._ExpProperty;
            }
            set {
                this._ExpProperty = value;
            }
        }
        
        public virtual P<int> GoldProperty {
            get {
                return this._GoldProperty;
            }
            set {
                this._GoldProperty = value;
            }
        }
        
        public virtual P<int> PositionProperty {
            get {
                return this._PositionProperty;
            }
            set {
                this._PositionProperty = value;
            }
        }
        
        public virtual P<int> CompetitorsProperty {
            get {
                return this._CompetitorsProperty;
            }
            set {
                this._CompetitorsProperty = value;
            }
        }
        
        /// <summary>
        /// The value lives in ExpProperty's Value rather than in a separate field. Using this
        /// before Bind throws a NullReferenceException because the wrapper is still null.
        /// </summary>
        public virtual int Exp {
            get {
                return this.ExpProperty.Value;
            }
            set {
                this.ExpProperty.Value = value;
            }
        }
        
        public virtual int Gold {
            get {
                return this.GoldProperty.Value;
            }
            set {
                this.GoldProperty.Value = value;
            }
        }
        
        public virtual int Position {
            get {
                return this.PositionProperty.Value;
            }
            set {
                this.PositionProperty.Value = value;
            }
        }
        
        public virtual int Competitors {
            get {
                return this.CompetitorsProperty.Value;
            }
            set {
                this.CompetitorsProperty.Value = value;
            }
        }
        
        /// <summary>
        /// Created in Bind with this view model as its owner. ExecuteAnimateReward is the built-in
        /// way to push a command into it.
        /// </summary>
        public virtual Signal<AnimateRewardCommand> AnimateReward {
            get {
                return this._AnimateReward;
            }
            set {
                this._AnimateReward = value;
            }
        }
        
        /// <summary>
        /// The base binds first, then the signal and the four properties are created. Each name
        /// string matches the key that Read and Write use for that value.
        /// </summary>
        public override void Bind() {
            base.Bind();
            this.AnimateReward = new Signal<AnimateRewardCommand>(this);
            this._ExpProperty = new P<int>(this, "Exp");
            this._GoldProperty = new P<int>(this, "Gold");
            this._PositionProperty = new P<int>(this, "Position");
            this._CompetitorsProperty = new P<int>(this, "Competitors");
        }
        
        /// <summary>
        /// Allocates a new, empty AnimateRewardCommand on every call and pushes it to observers of
        /// AnimateReward.
        /// </summary>
        public virtual void ExecuteAnimateReward() {
            this.AnimateReward.OnNext(new AnimateRewardCommand());
        }
        
        /// <summary>
        /// Reads the keys in the order Write emits them. Every assignment goes through the property
        /// setters, so Bind must already have run. Example: a stream holding Exp 120, Gold 50,
        /// Position 2 and Competitors 8 leaves those four values in the wrappers.
        /// </summary>
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            this.Exp = stream.DeserializeInt("Exp");
            this.Gold = stream.DeserializeInt("Gold");
            this.Position = stream.DeserializeInt("Position");
            this.Competitors = stream.DeserializeInt("Competitors");
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            stream.SerializeInt("Exp", this.Exp);
            stream.SerializeInt("Gold", this.Gold);
            stream.SerializeInt("Position", this.Position);
            stream.SerializeInt("Competitors", this.Competitors);
        }
        
        /// <summary>
        /// The parameter type is void because AnimateRewardCommand carries no argument.
        /// </summary>
        protected override void FillCommands(List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("AnimateReward", this.AnimateReward) {
                        ParameterType = typeof(void)});
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            // Every flag is false here. In TMRCoreViewModelBase the first flag is set only for
            // view-model members and the second only for collections, and these are plain ints.
            list.Add(new ViewModelPropertyInfo(this._ExpProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._GoldProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._PositionProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._CompetitorsProperty, false, false, false, false));
        }
    }
}
