/*
 * Connects a ProgressiveStatViewModel to a Unity view in two phases. InitializeViewModel first
 * copies nine inspector-serialized values into a new model as its starting state. Bind then
 * subscribes to three of the model's int properties: CurrentLevel, NextLevelCost and
 * ProgressInLevel. Each of these is gated by its own _Bind flag. Changes reach virtual handlers
 * that are empty here. MaxLevel, CurrentMaxLevel, Progression, the two level costs and
 * CostReference are only seeded and get no change callback from this class.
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
    
    
    public class CarUpgradeViewBase : uFrame.MVVM.ViewBase {
        
        /// <summary>
        /// These nine fields are saved with the scene or prefab but hidden from the default
        /// inspector. InitializeViewModel reads them once, so editing them later does not reach a
        /// model that is already initialized.
        /// </summary>
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public int _CurrentLevel;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public int _MaxLevel;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public int _ProgressInLevel;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public int _NextLevelCost;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public int _CurrentMaxLevel;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public ProgressionType _Progression;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public int _FirstLevelCost;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public int _LastLevelCost;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public string _CostReference;
        
        /// <summary>
        /// When false, Bind skips the CurrentLevel subscription, and this class never calls
        /// CurrentLevelChanged.
        /// </summary>
        [UFToggleGroup("CurrentLevel")]
        [HideInInspector()]
        public bool _BindCurrentLevel = true;
        
        /// <summary>
        /// Passed unchanged as the last argument of BindProperty for CurrentLevel.
        /// FormerlySerializedAs lets Unity load values saved under the lowercase-"only" field name
        /// into this field.
        /// </summary>
        [UFGroup("CurrentLevel")]
        [FormerlySerializedAs("_CurrentLevelonlyWhenChanged")]
        [SerializeField()]
        [HideInInspector()]
        protected bool _CurrentLevelOnlyWhenChanged;
        
        [UFToggleGroup("NextLevelCost")]
        [HideInInspector()]
        public bool _BindNextLevelCost = true;
        
        [UFGroup("NextLevelCost")]
        [FormerlySerializedAs("_NextLevelCostonlyWhenChanged")]
        [SerializeField()]
        [HideInInspector()]
        protected bool _NextLevelCostOnlyWhenChanged;
        
        [UFToggleGroup("ProgressInLevel")]
        [HideInInspector()]
        public bool _BindProgressInLevel = true;
        
        [UFGroup("ProgressInLevel")]
        [FormerlySerializedAs("_ProgressInLevelonlyWhenChanged")]
        [SerializeField()]
        [HideInInspector()]
        protected bool _ProgressInLevelOnlyWhenChanged;
        
        /// <summary>
        /// Returns the base identifier unchanged. The overridden getter adds no behaviour of its
        /// own.
        /// </summary>
        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }
        
        public override System.Type ViewModelType {
            get {
                return typeof(ProgressiveStatViewModel);
            }
        }
        
        /// <summary>
        /// This is a plain cast of ViewModelObject. If ViewModelObject holds a model of another
        /// type, the cast throws; if it holds null, the property returns null.
        /// </summary>
        public ProgressiveStatViewModel ProgressiveStat {
            get {
                return ((ProgressiveStatViewModel)(this.ViewModelObject));
            }
        }
        
        /// <summary>
        /// Runs the base initialization first, then overwrites the model's fields with the
        /// serialized values. For example, _CurrentLevel = 3 makes the model start with
        /// CurrentLevel 3. The explicit cast throws if the framework supplies a model that is not a
        /// ProgressiveStatViewModel.
        /// </summary>
        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            ProgressiveStatViewModel progressiveStat = ((ProgressiveStatViewModel)(model));
            progressiveStat.CurrentLevel = this._CurrentLevel;
            progressiveStat.MaxLevel = this._MaxLevel;
            progressiveStat.ProgressInLevel = this._ProgressInLevel;
            progressiveStat.NextLevelCost = this._NextLevelCost;
            progressiveStat.CurrentMaxLevel = this._CurrentMaxLevel;
            progressiveStat.Progression = this._Progression;
            progressiveStat.FirstLevelCost = this._FirstLevelCost;
            progressiveStat.LastLevelCost = this._LastLevelCost;
            progressiveStat.CostReference = this._CostReference;
        }
        
        /// <summary>
        /// base.Bind runs before the three optional subscriptions. Each subscription reads
        /// ProgressiveStat, so the view model must already be set when Bind is called.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if ((this._BindCurrentLevel == true)) {
                ViewBindings.BindProperty<int>(this, this.ProgressiveStat.CurrentLevelProperty, this.CurrentLevelChanged, this._CurrentLevelOnlyWhenChanged);
            }
            if ((this._BindNextLevelCost == true)) {
                ViewBindings.BindProperty<int>(this, this.ProgressiveStat.NextLevelCostProperty, this.NextLevelCostChanged, this._NextLevelCostOnlyWhenChanged);
            }
            if ((this._BindProgressInLevel == true)) {
                ViewBindings.BindProperty<int>(this, this.ProgressiveStat.ProgressInLevelProperty, this.ProgressInLevelChanged, this._ProgressInLevelOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// The three Changed handlers are empty hooks. A subclass override receives each int value
        /// that its binding delivers.
        /// </summary>
        public virtual void CurrentLevelChanged(int arg1) {
        }
        
        public virtual void NextLevelCostChanged(int arg1) {
        }
        
        public virtual void ProgressInLevelChanged(int arg1) {
        }
    }
}
