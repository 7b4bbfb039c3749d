/*
 * Connects a RaceRewardViewModel to a Unity view. InitializeViewModel copies four serialized ints
 * into the model: Exp, Gold, Position and Competitors. Bind can subscribe to all four properties
 * and to the AnimateReward command, each behind its own flag, and sends changes to empty virtual
 * handlers. Two Execute methods push AnimateReward commands into the model's stream with the model
 * set as Sender.
 */
namespace Draterex {
    using System;
    using System.Reactive;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Bindings;
    using uFrame.MVVM.Extentions;
    using uFrame.MVVM.Services;
    using uFrame.IOC;
    using UnityEngine;
    using UnityEngine.Serialization;
    
    
    public class RaceRewardViewBase : uFrame.MVVM.ViewBase {
        
        /// <summary>
        /// These are serialized but hidden in the default inspector. They are read only once, by
        /// InitializeViewModel, as the model's starting values.
        /// </summary>
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public int _Exp;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public int _Gold;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public int _Position;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public int _Competitors;
        
        /// <summary>
        /// When false, Bind skips the Exp subscription. The other _Bind flags work the same way for
        /// their own members.
        /// </summary>
        [UFToggleGroup("Exp")]
        [HideInInspector()]
        public bool _BindExp = true;
        
        /// <summary>
        /// Passed unchanged as the last BindProperty argument for Exp. FormerlySerializedAs loads
        /// values saved under the lowercase-"only" field name.
        /// </summary>
        [UFGroup("Exp")]
        [FormerlySerializedAs("_ExponlyWhenChanged")]
        [SerializeField()]
        [HideInInspector()]
        protected bool _ExpOnlyWhenChanged;
        
        [UFToggleGroup("Gold")]
        [HideInInspector()]
        public bool _BindGold = true;
        
        [UFGroup("Gold")]
        [FormerlySerializedAs("_GoldonlyWhenChanged")]
        [SerializeField()]
        [HideInInspector()]
        protected bool _GoldOnlyWhenChanged;
        
        /// <summary>
        /// AnimateReward is a command binding, so it has a toggle but no only-when-changed flag.
        /// </summary>
        [UFToggleGroup("AnimateReward")]
        [HideInInspector()]
        public bool _BindAnimateReward = true;
        
        [UFToggleGroup("Position")]
        [HideInInspector()]
        public bool _BindPosition = true;
        
        [UFGroup("Position")]
        [FormerlySerializedAs("_PositiononlyWhenChanged")]
        [SerializeField()]
        [HideInInspector()]
        protected bool _PositionOnlyWhenChanged;
        
        [UFToggleGroup("Competitors")]
        [HideInInspector()]
        public bool _BindCompetitors = true;
        
        [UFGroup("Competitors")]
        [FormerlySerializedAs("_CompetitorsonlyWhenChanged")]
        [SerializeField()]
        [HideInInspector()]
        protected bool _CompetitorsOnlyWhenChanged;
        
        /// <summary>
        /// Returns the base identifier unchanged.
        /// </summary>
        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }
        
        public override System.Type ViewModelType {
            get {
                return typeof(RaceRewardViewModel);
            }
        }
        
        /// <summary>
        /// Throws if ViewModelObject holds a model of another type. Bind and both Execute methods
        /// depend on this cast.
        /// </summary>
        public RaceRewardViewModel RaceReward {
            get {
                return ((RaceRewardViewModel)(this.ViewModelObject));
            }
        }
        
        /// <summary>
        /// Base initialization runs first, then the four serialized ints overwrite the model. For
        /// example, _Position = 2 and _Competitors = 8 start the model at Position 2 and
        /// Competitors 8.
        /// </summary>
        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            RaceRewardViewModel raceReward = ((RaceRewardViewModel)(model));
            raceReward.Exp = this._Exp;
            raceReward.Gold = this._Gold;
            raceReward.Position = this._Position;
            raceReward.Competitors = this._Competitors;
        }
        
        /// <summary>
        /// base.Bind runs first. Then each enabled flag adds one subscription: four int properties
        /// and one command, in that listed order.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if ((this._BindExp == true)) {
                ViewBindings.BindProperty<int>(this, this.RaceReward.ExpProperty, this.ExpChanged, this._ExpOnlyWhenChanged);
            }
            if ((this._BindGold == true)) {
                ViewBindings.BindProperty<int>(this, this.RaceReward.GoldProperty, this.GoldChanged, this._GoldOnlyWhenChanged);
            }
            if ((this._BindAnimateReward == true)) {
                ViewBindings.BindCommandExecuted<AnimateRewardCommand>(this, this.RaceReward.AnimateReward, this.AnimateRewardExecuted);
            }
            if ((this._BindPosition == true)) {
                ViewBindings.BindProperty<int>(this, this.RaceReward.PositionProperty, this.PositionChanged, this._PositionOnlyWhenChanged);
            }
            if ((this._BindCompetitors == true)) {
                ViewBindings.BindProperty<int>(this, this.RaceReward.CompetitorsProperty, this.CompetitorsChanged, this._CompetitorsOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// Empty hooks for subclasses. Each one receives the values or commands delivered by its
        /// binding, and only if that binding was enabled.
        /// </summary>
        public virtual void ExpChanged(int arg1) {
        }
        
        public virtual void GoldChanged(int arg1) {
        }
        
        public virtual void AnimateRewardExecuted(AnimateRewardCommand command) {
        }
        
        public virtual void PositionChanged(int arg1) {
        }
        
        public virtual void CompetitorsChanged(int arg1) {
        }
        
        /// <summary>
        /// Each call sends a fresh command with the view model as Sender.
        /// </summary>
        public virtual void ExecuteAnimateReward() {
            this.RaceReward.AnimateReward.OnNext(new AnimateRewardCommand() {
                    Sender = this.RaceReward});
        }
        
        /// <summary>
        /// Replaces whatever Sender the caller set with this view's model before sending the
        /// command.
        /// </summary>
        public virtual void ExecuteAnimateReward(AnimateRewardCommand command) {
            command.Sender = this.RaceReward;
            this.RaceReward.AnimateReward.OnNext(command);
        }
    }
}
