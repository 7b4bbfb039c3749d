/*
 * A view for the consumable manager. When the framework initializes it, it copies the
 * inspector-set cost, budget and ad flag into the view model; when bound, it hooks the three
 * collections and the cost property to overridable methods. Each binding can be switched off by
 * its inspector toggle, and the hook methods are empty here for subclasses to fill. The Execute
 * overloads push commands into the manager's signals and always stamp the manager as Sender,
 * whether they build the command or receive one.
 */
using UnityEngine;
using UnityEngine.Serialization;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;
using Draterex;

namespace Draterex
{
    public class PreGameConsumableSelectionBase : ViewBase
    {
        #region Inspector Variables

        /// <summary>
        /// This field is proxy for the ActivationCost property.  This field determines the inspector values
        /// </summary>
        [SerializeField, HideInInspector]
        [UFGroup("View Model Properties")]
        public int _ActivationCost;

        /// <summary>
        /// Copied into the view model's Budget by InitializeViewModel, as _AdWatched is copied into
        /// AdWatched.
        /// </summary>
        [SerializeField, HideInInspector]
        [UFGroup("View Model Properties")]
        public int _Budget;

        [SerializeField, HideInInspector]
        [UFGroup("View Model Properties")]
        public bool _AdWatched;

        /// <summary>
        /// Passed as the last argument of BindProperty for ActivationCost; FormerlySerializedAs
        /// lets Unity load values saved under the listed field name into this one.
        /// </summary>
        [UFGroup("ActivationCost"), FormerlySerializedAs("_ActivationCostonlyWhenChanged"), SerializeField, HideInInspector]
        protected bool _ActivationCostOnlyWhenChanged;

        /// <summary>
        /// Indicates whether to bind the Consumables collection or not
        /// </summary>
        [UFToggleGroup("Consumables"), HideInInspector]
        public bool _BindConsumables = true;

        /// <summary>
        /// Indicates whether to bind the ActiveConsumables collection or not
        /// </summary>
        [UFToggleGroup("ActiveConsumables"), HideInInspector]
        public bool _BindActiveConsumables = true;

        /// <summary>
        /// Indicates whether to bind the SelectedConsumables collection or not
        /// </summary>
        [UFToggleGroup("SelectedConsumables"), HideInInspector]
        public bool _BindSelectedConsumables = true;

        /// <summary>
        /// Indicates whether to bind the ActivationCost property or not
        /// </summary>
        [UFToggleGroup("ActivationCost"), HideInInspector]
        public bool _BindActivationCost = true;

        #endregion

        #region Overrides

        public override string DefaultIdentifier {
            get {
                // The same identifier the loader registers its shared manager view model under.
                return @"ConsumableManager";
            }
        }

        public override System.Type ViewModelType {
            get {
                return typeof(ConsumableManagerViewModel);
            }
        }

        /// <summary>
        ///  This variable will contain an instance of ConsumableManagerViewModel which is the strong typed ViewModelObject
        /// </summary>
        public ConsumableManagerViewModel ConsumableManager
        {
            get {
                // A direct cast: it throws InvalidCastException if ViewModelObject holds another
                // type, and a null ViewModelObject yields null.
                return ((ConsumableManagerViewModel)(ViewModelObject));
            }
        }

        /// <summary>
        /// Use this method to configure your ViewModel.  Bind up the regular property elements to the viewmodel properties.
        /// </summary>
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            var viewModel = ((ConsumableManagerViewModel)(model));
            #region Properties Binding
            // Overwrites the model's values with the inspector's; CanActivate is not set here,
            // since it is computed.
            viewModel.ActivationCost = this._ActivationCost;
            viewModel.Budget = this._Budget;
            viewModel.AdWatched = this._AdWatched;

            #endregion
        }

        /// <summary>
        /// Use this method to bind up your ViewModel.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            // Each binding runs only if its toggle is on; with a toggle off, this view never calls
            // the matching OnAdd, OnRemove or Changed method.
            if (this._BindConsumables)
            {
                // The lambdas route each added or removed item to the virtual hooks below, so a
                // subclass sees every change by overriding them.
                ViewBindings.BindCollection(this, ConsumableManager.Consumables, x => ConsumablesOnAdd(x), x => ConsumablesOnRemove(x));
            }
            if (this._BindActiveConsumables)
            {
                ViewBindings.BindCollection(this, ConsumableManager.ActiveConsumables, x => ActiveConsumablesOnAdd(x), x => ActiveConsumablesOnRemove(x));
            }
            if (this._BindSelectedConsumables)
            {
                ViewBindings.BindCollection(this, ConsumableManager.SelectedConsumables, x => SelectedConsumablesOnAdd(x), x => SelectedConsumablesOnRemove(x));
            }
            if (this._BindActivationCost)
            {
                ViewBindings.BindProperty(this, ConsumableManager.ActivationCostProperty, (x) => ActivationCostChanged(x), _ActivationCostOnlyWhenChanged);
            }

        }


        #endregion

        #region Methods

        /// <summary>
        /// Empty hook; override it to react when an inventory item joins Consumables.
        /// </summary>
        public virtual void ConsumablesOnAdd(InventoryItemViewModel arg1)
        {
        }

        public virtual void ConsumablesOnRemove(InventoryItemViewModel arg1)
        {
        }

        /// <summary>
        /// ActiveConsumables and SelectedConsumables hold ConsumableViewModel items rather than
        /// inventory items, so their hooks take that type.
        /// </summary>
        public virtual void ActiveConsumablesOnAdd(ConsumableViewModel arg1)
        {
        }

        public virtual void ActiveConsumablesOnRemove(ConsumableViewModel arg1)
        {
        }

        public virtual void SelectedConsumablesOnAdd(ConsumableViewModel arg1)
        {
        }

        public virtual void SelectedConsumablesOnRemove(ConsumableViewModel arg1)
        {
        }

        /// <summary>
        /// Receives the new cost value from the property binding.
        /// </summary>
        public virtual void ActivationCostChanged(int arg1)
        {
        }

        /// <summary>
        /// Builds the command itself; the overload that takes a command reuses the caller's
        /// instance instead.
        /// </summary>
        public virtual void ExecuteCheckActiveConsumables()
        {
            ConsumableManager.CheckActiveConsumables.OnNext(new CheckActiveConsumablesCommand(){
                    Sender = ConsumableManager
                });

        }

        public virtual void ExecuteActivateConsumables()
        {
            ConsumableManager.ActivateConsumables.OnNext(new ActivateConsumablesCommand(){
                    Sender = ConsumableManager
                });

        }

        /// <summary>
        /// Overwrites any Sender already on the command with the manager before sending it on.
        /// </summary>
        public virtual void ExecuteCheckActiveConsumables(CheckActiveConsumablesCommand command)
        {
            command.Sender = ConsumableManager;
            ConsumableManager.CheckActiveConsumables.OnNext(command);
        }

        public virtual void ExecuteActivateConsumables(ActivateConsumablesCommand command)
        {
            command.Sender = ConsumableManager;
            ConsumableManager.ActivateConsumables.OnNext(command);
        }

        public virtual void ExecuteSelectConsumable(SelectConsumableCommand command)
        {
            command.Sender = ConsumableManager;
            ConsumableManager.SelectConsumable.OnNext(command);
        }

        public virtual void ExecuteUnselectConsumable(UnselectConsumableCommand command)
        {
            command.Sender = ConsumableManager;
            ConsumableManager.UnselectConsumable.OnNext(command);
        }

        /// <summary>
        /// Sets both Sender and Argument, so the manager's subscribers receive the chosen
        /// consumable; a null argument is sent unchanged.
        /// </summary>
        public virtual void ExecuteSelectConsumable(ConsumableViewModel arg)
        {
            ConsumableManager.SelectConsumable.OnNext(new SelectConsumableCommand(){
                    Sender = ConsumableManager, 
                    Argument = arg
                });

        }

        public virtual void ExecuteUnselectConsumable(ConsumableViewModel arg)
        {
            ConsumableManager.UnselectConsumable.OnNext(new UnselectConsumableCommand(){
                    Sender = ConsumableManager, 
                    Argument = arg
                });

        }

        #endregion
    }
}
