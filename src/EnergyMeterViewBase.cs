/*
 * Base view for the energy meter. Serialized inspector values seed the view model, and Bind routes
 * changes to energy left, energy max and energy gained into overridable handlers.
 * DefaultIdentifier returns "EnergyMeter", the same name used when the meter view model is
 * injected elsewhere.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.Attributes;
using uFrame.IOC;

namespace Draterex {
	[System.Serializable]
	public class EnergyMeterViewBase : uFrame.MVVM.ViewBase {
		[UFGroup("View Model Properties")]
		[UnityEngine.SerializeField]
		[UnityEngine.HideInInspector]
		public int _EnergyLeft;
		
		[UnityEngine.SerializeField]
		[UFGroup("View Model Properties")]
		[UnityEngine.HideInInspector]
		public int _EnergyMax;
		
		[UnityEngine.SerializeField]
		[UFGroup("View Model Properties")]
		[UnityEngine.HideInInspector]
		public bool _EnergyGained;
		
		/// <summary>
		/// TimeUntilGain is only copied into the view model; Bind has no toggle or handler for it,
		/// so countdown changes do not reach this view through Bind.
		/// </summary>
		[UnityEngine.HideInInspector]
		[UnityEngine.SerializeField]
		[UFGroup("View Model Properties")]
		public int _TimeUntilGain;
		
		/// <summary>
		/// Passed to BindProperty for EnergyGained; FormerlySerializedAs keeps values saved under
		/// the old lower-case name.
		/// </summary>
		[UnityEngine.SerializeField]
		[UnityEngine.Serialization.FormerlySerializedAsAttribute("_EnergyGainedonlyWhenChanged")]
		[UnityEngine.HideInInspector]
		[UFGroup("EnergyGained")]
		protected bool _EnergyGainedOnlyWhenChanged;
		
		[UnityEngine.SerializeField]
		[UFGroup("EnergyLeft")]
		[UnityEngine.HideInInspector]
		[UnityEngine.Serialization.FormerlySerializedAsAttribute("_EnergyLeftonlyWhenChanged")]
		protected bool _EnergyLeftOnlyWhenChanged;
		
		[UFGroup("EnergyMax")]
		[UnityEngine.SerializeField]
		[UnityEngine.HideInInspector]
		[UnityEngine.Serialization.FormerlySerializedAsAttribute("_EnergyMaxonlyWhenChanged")]
		protected bool _EnergyMaxOnlyWhenChanged;
		
		/// <summary>
		/// The toggles default to true, and clearing one skips that BindProperty call entirely.
		/// </summary>
		[UFToggleGroup("EnergyGained")]
		[UnityEngine.HideInInspector]
		public bool _BindEnergyGained = true;
		
		[UFToggleGroup("EnergyLeft")]
		[UnityEngine.HideInInspector]
		public bool _BindEnergyLeft = true;
		
		[UnityEngine.HideInInspector]
		[UFToggleGroup("EnergyMax")]
		public bool _BindEnergyMax = true;
		
		public override string DefaultIdentifier {
			get {
				return "EnergyMeter";
			}
		}
		
		public override System.Type ViewModelType {
			get {
				return typeof(EnergyMeterViewModel);
			}
		}
		
		public EnergyMeterViewModel EnergyMeter {
			get {
				return ((EnergyMeterViewModel)(this.ViewModelObject));
			}
		}
		
		/// <summary>
		/// Runs after the base initialization and overwrites the four meter values with the
		/// inspector ones; the cast requires an EnergyMeterViewModel.
		/// </summary>
		protected override void InitializeViewModel (uFrame.MVVM.ViewModel model) {
			base.InitializeViewModel(model);
			var vm = ((EnergyMeterViewModel)(model));
			vm.EnergyLeft = this._EnergyLeft;
			vm.EnergyMax = this._EnergyMax;
			vm.EnergyGained = this._EnergyGained;
			vm.TimeUntilGain = this._TimeUntilGain;
		}
		
		public override void Bind () {
			base.Bind();
			if ((this._BindEnergyGained == true)) {
				uFrame.MVVM.Bindings.ViewBindings.BindProperty<bool>(this, this.EnergyMeter.EnergyGainedProperty, this.EnergyGainedChanged, this._EnergyGainedOnlyWhenChanged);
			}
			if ((this._BindEnergyLeft == true)) {
				uFrame.MVVM.Bindings.ViewBindings.BindProperty<int>(this, this.EnergyMeter.EnergyLeftProperty, this.EnergyLeftChanged, this._EnergyLeftOnlyWhenChanged);
			}
			if ((this._BindEnergyMax == true)) {
				uFrame.MVVM.Bindings.ViewBindings.BindProperty<int>(this, this.EnergyMeter.EnergyMaxProperty, this.EnergyMaxChanged, this._EnergyMaxOnlyWhenChanged);
			}
		}
		
		/// <summary>
		/// These empty hooks receive each new value from the bindings, and subclasses override them
		/// to redraw the meter.
		/// </summary>
		public virtual void EnergyGainedChanged (bool arg1) {
		}
		
		public virtual void EnergyLeftChanged (int arg1) {
		}
		
		public virtual void EnergyMaxChanged (int arg1) {
		}
	}
}
