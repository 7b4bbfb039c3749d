/*
 * Declares a Unity view base tied to a ProgressiveStatViewModel. On initialization it copies nine
 * inspector-serialized level and cost values into the view model. Bind then subscribes the
 * CurrentLevel and NextLevelCost properties to handlers that subclasses can override, while the
 * other properties are only seeded and never observed here. Bind reads the ProgressiveStat
 * property, so a ProgressiveStatViewModel must already be attached.
 */
using System;
using uFrame.MVVM;
using UnityEngine;
using UnityEngine.Serialization;
namespace Draterex {
    public class UpgradeCardBase : ViewBase {

    	/// <summary>
    	/// Initial values for the view model, applied once by InitializeViewModel; this class
    	/// pushes no later edits of these fields to the model.
    	/// </summary>
    	[UFGroup("View Model Properties")]
    	[SerializeField]
    	[HideInInspector]
    	public int _CurrentLevel;
    	[HideInInspector]
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	public int _MaxLevel;
    	[UFGroup("View Model Properties")]
    	[SerializeField]
    	[HideInInspector]
    	public int _ProgressInLevel;
    	[SerializeField]
    	[HideInInspector]
    	[UFGroup("View Model Properties")]
    	public int _NextLevelCost;
    	[HideInInspector]
    	[UFGroup("View Model Properties")]
    	[SerializeField]
    	public int _CurrentMaxLevel;
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	public ProgressionType _Progression;
    	[HideInInspector]
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	public int _FirstLevelCost;
    	[SerializeField]
    	[HideInInspector]
    	[UFGroup("View Model Properties")]
    	public int _LastLevelCost;
    	[HideInInspector]
    	[UFGroup("View Model Properties")]
    	[SerializeField]
    	public string _CostReference;

        // Bind flags
        
    	[SerializeField]
    	[FormerlySerializedAsAttribute("_CurrentLevelonlyWhenChanged")]
    	[HideInInspector]
    	[UFGroup("CurrentLevel")]
    	protected bool _CurrentLevelOnlyWhenChanged;
    	/// <summary>
    	/// FormerlySerializedAs keeps values stored under the earlier lower-case name; each flag is
    	/// passed as the last argument of its BindProperty call.
    	/// </summary>
    	[HideInInspector]
    	[SerializeField]
    	[FormerlySerializedAsAttribute("_NextLevelCostonlyWhenChanged")]
    	[UFGroup("NextLevelCost")]
    	protected bool _NextLevelCostOnlyWhenChanged;

        // Use Bind flags
        [HideInInspector]
    	[UFToggleGroup("CurrentLevel")]
    	public bool _BindCurrentLevel = true;
    	/// <summary>
    	/// Toggles, both true by default, that decide whether Bind creates each subscription at
    	/// all.
    	/// </summary>
    	[UFToggleGroup("NextLevelCost")]
    	[HideInInspector]
    	public bool _BindNextLevelCost = true;

        public override string DefaultIdentifier {
            get { return base.DefaultIdentifier; }
        }

        public override Type ViewModelType {
            get {
                return typeof (ProgressiveStatViewModel);
            }
        }

        public ProgressiveStatViewModel ProgressiveStat {
            get { return ViewModelObject as ProgressiveStatViewModel; }
        }

        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            // Any other model type makes this cast null, and the first assignment throws.
            var progressiveStat = model as ProgressiveStatViewModel;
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

        public override void Bind() {
            base.Bind();
            // When a toggle is off its handler is never attached, so an override of that handler
            // will not run from this binding.
            if (_BindCurrentLevel) {
                this.BindProperty(this.ProgressiveStat.CurrentLevelProperty, this.CurrentLevelChanged, _CurrentLevelOnlyWhenChanged);
            }
            if (_BindNextLevelCost) {
                this.BindProperty(this.ProgressiveStat.NextLevelCostProperty, this.NextLevelCostChanged, _NextLevelCostOnlyWhenChanged);
            }
        }

        /// <summary>
        /// Empty by default; subclasses override these to receive the new integer value.
        /// </summary>
        public virtual void CurrentLevelChanged(int arg1) {

        }
        public virtual void NextLevelCostChanged(int arg1) {

        }
    }
}
