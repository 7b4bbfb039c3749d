/*
 * Base view for one consumable. InitializeViewModel copies the serialized inspector fields onto a
 * view model, and Bind connects it to the view. Bind subscribes four change handlers and the
 * select button, each only when its _Bind toggle is on. The Execute methods carry actions the
 * other way: each builds or takes a command, stamps the current view model as Sender and pushes it
 * into that view model's command stream with OnNext. Subclasses override the empty Changed
 * handlers to react to the bound values.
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
	public class ConsumableIconBase : uFrame.MVVM.ViewBase {

		/// <summary>
		/// These serialized values are hidden from the default inspector and grouped for uFrame's
		/// editor, and InitializeViewModel copies them onto the view model.
		/// </summary>
		[UFGroup("View Model Properties")]
		[UnityEngine.SerializeField]
		[UnityEngine.HideInInspector]
		public int _Duration;
		
		[UnityEngine.SerializeField]
		[UFGroup("View Model Properties")]
		[UnityEngine.HideInInspector]
		public bool _Active;
		
		[UnityEngine.SerializeField]
		[UFGroup("View Model Properties")]
		[UnityEngine.HideInInspector]
		public int _ActiveTime;
		
		[UnityEngine.SerializeField]
		[UFGroup("View Model Properties")]
		[UnityEngine.HideInInspector]
		public int _Level;

		[UFGroup("View Model Properties")]
		[UnityEngine.SerializeField]
		[UnityEngine.HideInInspector]
		public int _ItemID;

		[UnityEngine.HideInInspector]
		[UFGroup("View Model Properties")]
		[UnityEngine.SerializeField]
		public ConsumableType _ConsumableType;

		[UFGroup("View Model Properties")]
		[UnityEngine.SerializeField]
		[UnityEngine.HideInInspector]
		public int _Cost;
		
		[UnityEngine.SerializeField]
		[UFGroup("View Model Properties")]
		[UnityEngine.HideInInspector]
		public bool _Unlocked;

		[UFGroup("View Model Properties")]
		[UnityEngine.HideInInspector]
		[UnityEngine.SerializeField]
		public bool _Available;

		[UnityEngine.SerializeField]
		[UFGroup("View Model Properties")]
		[UnityEngine.HideInInspector]
		public float _EffectValue;

		[UnityEngine.HideInInspector]
		[UFGroup("View Model Properties")]
		[UnityEngine.SerializeField]
		public string _Description;
		
		/// <summary>
		/// Passed as the last BindProperty argument for Unlocked; FormerlySerializedAs lets data
		/// saved under the lower-case field name still load into this field.
		/// </summary>
		[UnityEngine.SerializeField]
		[UnityEngine.Serialization.FormerlySerializedAsAttribute("_UnlockedonlyWhenChanged")]
		[UnityEngine.HideInInspector]
		[UFGroup("Unlocked")]
		protected bool _UnlockedOnlyWhenChanged;

		[UnityEngine.HideInInspector]
		[UFGroup("Cost")]
		[UnityEngine.SerializeField]
		[UnityEngine.Serialization.FormerlySerializedAsAttribute("_CostonlyWhenChanged")]
		protected bool _CostOnlyWhenChanged;

		[UnityEngine.SerializeField]
		[UFGroup("ConsumableType")]
		[UnityEngine.HideInInspector]
		[UnityEngine.Serialization.FormerlySerializedAsAttribute("_ConsumableTypeonlyWhenChanged")]
		protected bool _ConsumableTypeOnlyWhenChanged;
		
		[UnityEngine.SerializeField]
		[UnityEngine.HideInInspector]
		[UnityEngine.Serialization.FormerlySerializedAsAttribute("_AvailableonlyWhenChanged")]
		[UFGroup("Available")]
		protected bool _AvailableOnlyWhenChanged;
		
		/// <summary>
		/// When _BindTrySelectConsumable is set, Bind connects this button's clicks to the
		/// TrySelectConsumable command.
		/// </summary>
		[UnityEngine.HideInInspector]
		[UFGroup("TrySelectConsumable")]
		[UnityEngine.Serialization.FormerlySerializedAsAttribute("_TrySelectConsumablebutton")]
		[UnityEngine.SerializeField]
		protected UnityEngine.UI.Button _TrySelectConsumableButton;
		
		/// <summary>
		/// Each _Bind toggle defaults to true; turning one off makes Bind skip that subscription,
		/// so the matching Changed handler or button stays unconnected.
		/// </summary>
		[UFToggleGroup("Unlocked")]
		[UnityEngine.HideInInspector]
		public bool _BindUnlocked = true;
		[UFToggleGroup("Cost")]
		[UnityEngine.HideInInspector]
		public bool _BindCost = true;
		[UnityEngine.HideInInspector]
		[UFToggleGroup("ConsumableType")]
		public bool _BindConsumableType = true;
		[UnityEngine.HideInInspector]
		[UFToggleGroup("Available")]
		public bool _BindAvailable = true;
		[UFToggleGroup("TrySelectConsumable")]
		[UnityEngine.HideInInspector]
		public bool _BindTrySelectConsumable = true;
		
		public override string DefaultIdentifier {
			get {
				return base.DefaultIdentifier;
			}
		}
		
		/// <summary>
		/// Declares ConsumableViewModel as this view's view model type; the Consumable property
		/// below casts ViewModelObject to it.
		/// </summary>
		public override System.Type ViewModelType {
			get {
				return typeof(ConsumableViewModel);
			}
		}
		
		/// <summary>
		/// This is a direct cast, so an object of another type in ViewModelObject throws
		/// InvalidCastException, while null passes through as null.
		/// </summary>
		public ConsumableViewModel Consumable {
			get {
				return ((ConsumableViewModel)(ViewModelObject));
			}
		}
		
		/// <summary>
		/// The base call runs first, then the eleven inspector values are written in a fixed order;
		/// the cast requires model to be a ConsumableViewModel.
		/// </summary>
		protected override void InitializeViewModel (uFrame.MVVM.ViewModel model) {
			base.InitializeViewModel(model);
			var vm = ((ConsumableViewModel)(model));
			vm.Duration = this._Duration;
			vm.Active = this._Active;
			vm.ActiveTime = this._ActiveTime;
			vm.Level = this._Level;
			vm.ItemID = this._ItemID;
			vm.ConsumableType = this._ConsumableType;
			vm.Cost = this._Cost;
			vm.Unlocked = this._Unlocked;
			vm.Available = this._Available;
			vm.EffectValue = this._EffectValue;
			vm.Description = this._Description;
		}
		
		/// <summary>
		/// Only Unlocked, Cost, ConsumableType and Available are subscribed; other copied values
		/// such as Duration or Level get no view binding here. Every branch dereferences
		/// Consumable, so a view model must be attached before this runs.
		/// </summary>
		public override void Bind () {
			base.Bind();
			if ((this._BindUnlocked == true)) {
				uFrame.MVVM.Bindings.ViewBindings.BindProperty<bool>(this, this.Consumable.UnlockedProperty, this.UnlockedChanged, this._UnlockedOnlyWhenChanged);
			}
			if ((this._BindCost == true)) {
				uFrame.MVVM.Bindings.ViewBindings.BindProperty<int>(this, this.Consumable.CostProperty, this.CostChanged, this._CostOnlyWhenChanged);
			}
			if ((this._BindConsumableType == true)) {
				uFrame.MVVM.Bindings.ViewBindings.BindProperty<ConsumableType>(this, this.Consumable.ConsumableTypeProperty, this.ConsumableTypeChanged, this._ConsumableTypeOnlyWhenChanged);
			}
			if ((this._BindAvailable == true)) {
				uFrame.MVVM.Bindings.ViewBindings.BindProperty<bool>(this, this.Consumable.AvailableProperty, this.AvailableChanged, this._AvailableOnlyWhenChanged);
			}
			if ((this._BindTrySelectConsumable == true)) {
				uFrame.MVVM.Bindings.UGUIExtensions.BindButtonToCommand<Draterex.TrySelectConsumableCommand>(this, this._TrySelectConsumableButton, this.Consumable.TrySelectConsumable);
			}
		}
		
		/// <summary>
		/// This empty hook is called by the property binding with the new Unlocked value, and
		/// subclasses override it to update visuals.
		/// </summary>
		public virtual void UnlockedChanged (bool arg1) {
		}
		
		public virtual void CostChanged (int arg1) {
		}
		
		public virtual void ConsumableTypeChanged (ConsumableType arg1) {
		}
		
		public virtual void AvailableChanged (bool arg1) {
		}
		
		/// <summary>
		/// A fresh command is created on each call, so each invocation is a separate event on the
		/// ActivateConsumable stream.
		/// </summary>
		public virtual void ExecuteActivateConsumable () {
			var command = new Draterex.ActivateConsumableCommand();
			command.Sender = this.Consumable;
			this.Consumable.ActivateConsumable.OnNext(command);
		}
		
		public virtual void ExecuteDeactivateConsumable () {
			var command = new Draterex.DeactivateConsumableCommand();
			command.Sender = this.Consumable;
			this.Consumable.DeactivateConsumable.OnNext(command);
		}
		
		public virtual void ExecuteTrySelectConsumable () {
			var command = new Draterex.TrySelectConsumableCommand();
			command.Sender = this.Consumable;
			this.Consumable.TrySelectConsumable.OnNext(command);
		}
		
		/// <summary>
		/// Overloads that take a command keep its other fields but replace Sender with the current
		/// view model before publishing it.
		/// </summary>
		public virtual void ExecuteActivateConsumable (ActivateConsumableCommand command) {
			command.Sender = this.Consumable;
			this.Consumable.ActivateConsumable.OnNext(command);
		}
		
		public virtual void ExecuteDeactivateConsumable (DeactivateConsumableCommand command) {
			command.Sender = this.Consumable;
			this.Consumable.DeactivateConsumable.OnNext(command);
		}
		
		public virtual void ExecuteTrySelectConsumable (TrySelectConsumableCommand command) {
			command.Sender = this.Consumable;
			this.Consumable.TrySelectConsumable.OnNext(command);
		}
	}
}
