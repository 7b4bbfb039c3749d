/*
 * Holds race session state on top of GameCoreViewModel: a started flag, a skill meter with its
 * maximum and drain values, the current race, and collections of results, racers and skill
 * availability flags. There are six command signals. Five Execute methods build a fresh command
 * and push it, while ActivateSkill is pushed with a command the caller supplies. Bind must run
 * before anything else, since it creates every signal, property and collection. Write and Read
 * always exchange the four scalars, but they handle the race and the racer list only when the
 * stream's DeepSerialize flag is set. Results and SkillsAvailable are never serialized here.
 */
namespace Draterex {
    using System.Collections.Generic;
    using uFrame.Kernel;
    using uFrame.MVVM;
    
    
    public class TMRCoreViewModelBase : GameCoreViewModel {
        
        /// <summary>
        /// Observable wrapper created in Bind. RaceStarted reads and writes its Value.
        /// </summary>
        private P<bool> _RaceStartedProperty;
        
        /// <summary>
        /// Nothing in this class clamps SkillMeter to SkillMeterMax or applies SkillMeterDrain. The
        /// three floats are only stored, exposed and serialized.
        /// </summary>
        private P<float> _SkillMeterProperty;

        private P<float> _SkillMeterMaxProperty;

        private P<float> _SkillMeterDrainProperty;

        /// <summary>
        /// Current race view model. FillProperties flags it as a view-model member, and it is
        /// serialized only on deep streams.
        /// </summary>
        private P<RaceViewModel> _RaceProperty;

        /// <summary>
        /// Results are listed in FillProperties, but Write and Read neither write nor read them.
        /// </summary>
        private ModelCollection<RaceResult> _Results;

        /// <summary>
        /// Racer view models. On a deep read this list is cleared and then refilled from the
        /// stream.
        /// </summary>
        private ModelCollection<RacerViewModel> _Racers;

        /// <summary>
        /// Collection of bools that, like Results, is left out of Write and Read.
        /// </summary>
        private ModelCollection<bool> _SkillsAvailable;
        
        /// <summary>
        /// Command signals, each created in Bind with this view model as its owner.
        /// </summary>
        private Signal<FinishTheRaceCommand> _FinishTheRace;

        private Signal<ActivateSkillCommand> _ActivateSkill;

        private Signal<StartTheRaceCommand> _StartTheRace;

        private Signal<OpenPreRaceCommand> _OpenPreRace;

        private Signal<QuitRaceCommand> _QuitRace;

        /// <summary>
        /// Carries a SkillType inside its command's Argument, unlike the parameterless signals.
        /// </summary>
        private Signal<TrySkillCommand> _TrySkill;
        
        public TMRCoreViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual P<bool> RaceStartedProperty {
            get {
                return this._RaceStartedProperty;
            }
            set {
                this._RaceStartedProperty = value;
            }
        }
        
        public virtual P<float> SkillMeterProperty {
            get {
                return this._SkillMeterProperty;
            }
            set {
                this._SkillMeterProperty = value;
            }
        }
        
        public virtual P<float> SkillMeterMaxProperty {
            get {
                return this._SkillMeterMaxProperty;
            }
            set {
                this._SkillMeterMaxProperty = value;
            }
        }
        
        public virtual P<float> SkillMeterDrainProperty {
            get {
                return this._SkillMeterDrainProperty;
            }
            set {
                this._SkillMeterDrainProperty = value;
            }
        }
        
        public virtual P<RaceViewModel> RaceProperty {
            get {
                return this._RaceProperty;
            }
            set {
                this._RaceProperty = value;
            }
        }
        
        /// <summary>
        /// Scalar accessors like this one forward to the wrapper's Value and throw a
        /// NullReferenceException if used before Bind.
        /// </summary>
        public virtual bool RaceStarted {
            get {
                return this.RaceStartedProperty.Value;
            }
            set {
                this.RaceStartedProperty.Value = value;
            }
        }
        
        public virtual float SkillMeter {
            get {
                return this.SkillMeterProperty.Value;
            }
            set {
                this.SkillMeterProperty.Value = value;
            }
        }
        
        public virtual float SkillMeterMax {
            get {
                return this.SkillMeterMaxProperty.Value;
            }
            set {
                this.SkillMeterMaxProperty.Value = value;
            }
        }
        
        public virtual float SkillMeterDrain {
            get {
                return this.SkillMeterDrainProperty.Value;
            }
            set {
                this.SkillMeterDrainProperty.Value = value;
            }
        }
        
        /// <summary>
        /// Returns whatever RaceProperty holds. That can be null until someone assigns it or a deep
        /// Read fills it.
        /// </summary>
        public virtual RaceViewModel Race {
            get {
                return this.RaceProperty.Value;
            }
            set {
                this.RaceProperty.Value = value;
            }
        }

        /// <summary>
        /// The setter replaces the collection object itself. FillProperties, if called afterwards,
        /// would see the new one, since it reads the backing field.
        /// </summary>
        public virtual ModelCollection<RaceResult> Results {
            get {
                return this._Results;
            }
            set {
                this._Results = value;
            }
        }

        public virtual ModelCollection<RacerViewModel> Racers {
            get {
                return this._Racers;
            }
            set {
                this._Racers = value;
            }
        }

        public virtual ModelCollection<bool> SkillsAvailable {
            get {
                return this._SkillsAvailable;
            }
            set {
                this._SkillsAvailable = value;
            }
        }
        
        public virtual Signal<FinishTheRaceCommand> FinishTheRace {
            get {
                return this._FinishTheRace;
            }
            set {
                this._FinishTheRace = value;
            }
        }
        
        public virtual Signal<ActivateSkillCommand> ActivateSkill {
            get {
                return this._ActivateSkill;
            }
            set {
                this._ActivateSkill = value;
            }
        }
        
        public virtual Signal<StartTheRaceCommand> StartTheRace {
            get {
                return this._StartTheRace;
            }
            set {
                this._StartTheRace = value;
            }
        }
        
        public virtual Signal<OpenPreRaceCommand> OpenPreRace {
            get {
                return this._OpenPreRace;
            }
            set {
                this._OpenPreRace = value;
            }
        }
        
        public virtual Signal<QuitRaceCommand> QuitRace {
            get {
                return this._QuitRace;
            }
            set {
                this._QuitRace = value;
            }
        }
        
        public virtual Signal<TrySkillCommand> TrySkill {
            get {
                return this._TrySkill;
            }
            set {
                this._TrySkill = value;
            }
        }
        
        /// <summary>
        /// The base binds first, then the signals, then the properties and collections. The name
        /// strings match the keys that Read and Write use.
        /// </summary>
        public override void Bind() {
            base.Bind();
            this.FinishTheRace = new Signal<FinishTheRaceCommand>(this);
            this.ActivateSkill = new Signal<ActivateSkillCommand>(this);
            this.StartTheRace = new Signal<StartTheRaceCommand>(this);
            this.OpenPreRace = new Signal<OpenPreRaceCommand>(this);
            this.QuitRace = new Signal<QuitRaceCommand>(this);
            this.TrySkill = new Signal<TrySkillCommand>(this);
            this._RaceStartedProperty = new P<bool>(this, "RaceStarted");
            this._SkillMeterProperty = new P<float>(this, "SkillMeter");
            this._SkillMeterMaxProperty = new P<float>(this, "SkillMeterMax");
            this._SkillMeterDrainProperty = new P<float>(this, "SkillMeterDrain");
            this._RaceProperty = new P<RaceViewModel>(this, "Race");
            this._Results = new ModelCollection<RaceResult>(this, "Results");
            this._Racers = new ModelCollection<RacerViewModel>(this, "Racers");
            this._SkillsAvailable = new ModelCollection<bool>(this, "SkillsAvailable");
        }
        
        /// <summary>
        /// Each parameterless Execute method allocates a new command per call, so observers never
        /// share one instance across invocations.
        /// </summary>
        public virtual void ExecuteFinishTheRace() {
            this.FinishTheRace.OnNext(new FinishTheRaceCommand());
        }
        
        public virtual void ExecuteStartTheRace() {
            this.StartTheRace.OnNext(new StartTheRaceCommand());
        }
        
        public virtual void ExecuteOpenPreRace() {
            this.OpenPreRace.OnNext(new OpenPreRaceCommand());
        }
        
        public virtual void ExecuteQuitRace() {
            this.QuitRace.OnNext(new QuitRaceCommand());
        }
        
        /// <summary>
        /// Wraps the given skill in a new TrySkillCommand's Argument before pushing it.
        /// </summary>
        public virtual void ExecuteTrySkill(SkillType argument) {
            this.TrySkill.OnNext(new TrySkillCommand() {
                        Argument = argument});
        }
        
        /// <summary>
        /// Pushes the caller's own command object, so any fields the caller set reach observers
        /// unchanged.
        /// </summary>
        public virtual void Execute(ActivateSkillCommand argument) {
            this.ActivateSkill.OnNext(argument);
        }
        
        /// <summary>
        /// Scalars are read in the order Write emits them. On a shallow stream, Race and Racers
        /// keep their current values.
        /// </summary>
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            this.RaceStarted = stream.DeserializeBool("RaceStarted");
            this.SkillMeter = stream.DeserializeFloat("SkillMeter");
            this.SkillMeterMax = stream.DeserializeFloat("SkillMeterMax");
            this.SkillMeterDrain = stream.DeserializeFloat("SkillMeterDrain");
            if (stream.DeepSerialize) {
                // Replaces Race with the deserialized object, discarding the previous reference.
                this.Race = stream.DeserializeObject<RaceViewModel>("Race");
            }
            if (stream.DeepSerialize) {
                // Clearing first makes the read replace the list instead of appending to the
                // racers already present.
                this.Racers.Clear();
                this.Racers.AddRange(stream.DeserializeObjectArray<RacerViewModel>("Racers"));
            }
        }
        
        /// <summary>
        /// Mirrors Read. Example: a shallow write of a started race with meter 3.5 stores
        /// RaceStarted true and SkillMeter 3.5, but writes no Race or Racers entries.
        /// </summary>
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            stream.SerializeBool("RaceStarted", this.RaceStarted);
            stream.SerializeFloat("SkillMeter", this.SkillMeter);
            stream.SerializeFloat("SkillMeterMax", this.SkillMeterMax);
            stream.SerializeFloat("SkillMeterDrain", this.SkillMeterDrain);
            if (stream.DeepSerialize) {
                stream.SerializeObject("Race", this.Race);
            }
            if (stream.DeepSerialize) {
                stream.SerializeArray<RacerViewModel>("Racers", this.Racers);
            }
        }
        
        /// <summary>
        /// ParameterType is void for the four parameterless signals and ActivateSkillCommand for
        /// ActivateSkill, whose command is passed whole. For TrySkill it is SkillType, which the
        /// command wraps.
        /// </summary>
        protected override void FillCommands(List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("FinishTheRace", this.FinishTheRace) {
                        ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("ActivateSkill", this.ActivateSkill) {
                        ParameterType = typeof(ActivateSkillCommand)});
            list.Add(new ViewModelCommandInfo("StartTheRace", this.StartTheRace) {
                        ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("OpenPreRace", this.OpenPreRace) {
                        ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("QuitRace", this.QuitRace) {
                        ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("TrySkill", this.TrySkill) {
                        ParameterType = typeof(SkillType)});
        }
        
        /// <summary>
        /// The first flag is true for Race and Racers, which hold view models. The second is true
        /// for Results, Racers and SkillsAvailable, which are collections. Scalars set neither
        /// flag.
        /// </summary>
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(this._RaceStartedProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._SkillMeterProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._SkillMeterMaxProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._SkillMeterDrainProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._RaceProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._Results, false, true, false, false));
            list.Add(new ViewModelPropertyInfo(this._Racers, true, true, false, false));
            list.Add(new ViewModelPropertyInfo(this._SkillsAvailable, false, true, false, false));
        }
    }
}
