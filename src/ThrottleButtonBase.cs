/*
 * Declares a Unity view base for a RacerViewModel that only seeds the model from
 * inspector-serialized fields and subscribes to none of its properties. Its fields and copying
 * match those of the racer throttle view, so a subclass gets the initial values but must add its
 * own bindings by overriding Bind.
 */
using System;
using uFrame.MVVM;
using UnityEngine;
using UnityEngine.Serialization;
namespace Draterex {
    public class ThrottleButtonBase : ViewBase {

    	/// <summary>
    	/// Hidden, serialized defaults for each racer property, read only by InitializeViewModel.
    	/// </summary>
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	[SerializeField]
    	public string _Name;
    	[HideInInspector]
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	public int _Position;
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	public float _Time;
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	[SerializeField]
    	public string _TimeAsString;
    	[SerializeField]
    	[HideInInspector]
    	[UFGroup("View Model Properties")]
    	public float _RaceProgress;
    	[SerializeField]
    	[HideInInspector]
    	[UFGroup("View Model Properties")]
    	public bool _IsPlayer;
    	[HideInInspector]
    	[UFGroup("View Model Properties")]
    	[SerializeField]
    	public bool _IsActive;
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	public bool _ManualThrottle;
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	[SerializeField]
    	public float _Throttle;
    	[SerializeField]
    	[UFGroup("View Model Properties")]
    	[HideInInspector]
    	public Vector3 _CarPosition;

        // No flags for this view

        public override string DefaultIdentifier {
            get { return base.DefaultIdentifier; }
        }

        public override Type ViewModelType {
            get {
                return typeof (RacerViewModel);
            }
        }

        /// <summary>
        /// Null if the attached view model is missing or of another type.
        /// </summary>
        public RacerViewModel Racer {
            get { return ViewModelObject as RacerViewModel; }
        }

        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            // A model of any other type makes this null, and the following assignments throw.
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

        /// <summary>
        /// Only the base binding runs, so no property change reaches this class.
        /// </summary>
        public override void Bind() {
            base.Bind();
        }
    }
}
