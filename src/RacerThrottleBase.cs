/*
 * Declares a Unity view base tied to a RacerViewModel. When the view model is initialized,
 * inspector-serialized fields seed every racer property. Bind then subscribes the Throttle and
 * ManualThrottle properties to handlers that subclasses can override. Bind reads the Racer
 * property, so a RacerViewModel must already be attached when it runs.
 */
using System;
using uFrame.MVVM;
using UnityEngine;
using UnityEngine.Serialization;
namespace Draterex {
    public class RacerThrottleBase : ViewBase {

    	/// <summary>
    	/// Initial values copied once into the view model by InitializeViewModel; hidden from the
    	/// default inspector and grouped for the uFrame editor.
    	/// </summary>
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	[SerializeField]
    	public string _Name;
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	[SerializeField]
    	public int _Position;
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	public float _Time;
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	[SerializeField]
    	public string _TimeAsString;
    	[HideInInspector]
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	public float _RaceProgress;
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	public bool _IsPlayer;
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	public bool _IsActive;
    	[HideInInspector]
    	[UFGroup("View Model Properties")]
    	[SerializeField]
    	public bool _ManualThrottle;
    	[HideInInspector]
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	public float _Throttle;
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	public Vector3 _CarPosition;

        // Bind flags
        
    	[FormerlySerializedAsAttribute("_ThrottleonlyWhenChanged")]
    	[SerializeField]
    	[HideInInspector]
    	[UFGroup("Throttle")]
    	protected bool _ThrottleOnlyWhenChanged;
    	/// <summary>
    	/// FormerlySerializedAs keeps values saved under the older lower-case name; like the flag
    	/// above, this is passed as the last argument of its BindProperty call in Bind.
    	/// </summary>
    	[SerializeField]
    	[UFGroup("ManualThrottle")]
    	[FormerlySerializedAsAttribute("_ManualThrottleonlyWhenChanged")]
    	[HideInInspector]
    	protected bool _ManualThrottleOnlyWhenChanged;

        // Use Bind flags
        [UFToggleGroup("Throttle")]
    	[HideInInspector]
    	public bool _BindThrottle = true;
    	[UFToggleGroup("ManualThrottle")]
    	[HideInInspector]
    	public bool _BindManualThrottle = true;

        public override string DefaultIdentifier {
            get { return base.DefaultIdentifier; }
        }

        public override Type ViewModelType {
            get {
                return typeof (RacerViewModel);
            }
        }

        /// <summary>
        /// Null when no view model is attached or it is not a RacerViewModel, and Bind dereferences
        /// it directly.
        /// </summary>
        public RacerViewModel Racer {
            get { return ViewModelObject as RacerViewModel; }
        }

        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            // The as cast yields null for any other model type, and the next assignment would then
            // throw a NullReferenceException.
            var racer = model as RacerViewModel;
            racer.Name = this._Name;
            racer.Position = this._Position;
            racer.Time = this._Time;
            racer.TimeAsString = this._TimeAsString;
            racer.RaceProgress = this._RaceProgress;
            racer.IsPlayer = this._IsPlayer;
            racer.IsActive = this._IsActive;
            racer.ManualThrottle = this._ManualThrottle;
            racer.Throttle = this._Throttle;
            racer.CarPosition = this._CarPosition;
        }

        public override void Bind() {
            base.Bind();
            // Each subscription is skipped when its toggle is cleared in the inspector; both
            // toggles default to true.
            if (_BindThrottle) {
                this.BindProperty(this.Racer.ThrottleProperty, this.ThrottleChanged, _ThrottleOnlyWhenChanged);
            }
            if (_BindManualThrottle) {
                this.BindProperty(this.Racer.ManualThrottleProperty, this.ManualThrottleChanged, _ManualThrottleOnlyWhenChanged);
            }
        }

        /// <summary>
        /// Empty hooks for subclasses; they receive the new property value through the bindings
        /// created in Bind.
        /// </summary>
        public virtual void ThrottleChanged(float arg1) {

        }
        public virtual void ManualThrottleChanged(bool arg1) {

        }
    }
}
