/*
 * Holds the consumable manager's state as observable properties and collections, and exposes its
 * four commands as signals that views and controllers push commands through. Bind must run first.
 * It creates every signal, property and collection and then wires CanActivate as a computed value,
 * so the wrapper properties throw a NullReferenceException if touched earlier. Read and Write
 * persist the cost, budget and ad flag under fixed keys, and the three collections only on deep
 * serialization. CanActivate is not stored, because it is recomputed. FillCommands and
 * FillProperties describe the same members to the framework.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draterex;
using UnityEngine;
using UnityEngine.UI;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.Serialization;
using uFrame.MVVM.Commands;
using uFrame.MVVM.Services;

namespace Draterex
{
	public class ConsumableManagerViewModelBase : ViewModel {
    
        /// <summary>
        /// Subscription of the current CanActivate computation, kept so ResetCanActivate can
        /// dispose it before building a new one.
        /// </summary>
        private IDisposable _CanActivateDisposable;

        /// <summary>
        /// Computed rather than set directly; its value comes from ComputeCanActivate.
        /// </summary>
        private P<bool> _CanActivateProperty;

        private P<int> _ActivationCostProperty;

        private P<int> _BudgetProperty;

        private P<bool> _AdWatchedProperty;

        /// <summary>
        /// Holds inventory items, while the active and selected lists hold consumable view models.
        /// </summary>
        private ModelCollection<InventoryItemViewModel> _Consumables;

        private ModelCollection<ConsumableViewModel> _ActiveConsumables;

        private ModelCollection<ConsumableViewModel> _SelectedConsumables;

        /// <summary>
        /// Created in Bind and null until then, so the Execute methods cannot be called before it.
        /// </summary>
        private Signal<CheckActiveConsumablesCommand> _CheckActiveConsumables;
        
        private Signal<ActivateConsumablesCommand> _ActivateConsumables;
        
        private Signal<SelectConsumableCommand> _SelectConsumable;
        
        private Signal<UnselectConsumableCommand> _UnselectConsumable;
        public ConsumableManagerViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    
        public virtual P<bool> CanActivateProperty
        {
            get { return _CanActivateProperty; }
            set { _CanActivateProperty = value; }
        }

        public virtual P<int> ActivationCostProperty
        {
            get { return _ActivationCostProperty; }
            set { _ActivationCostProperty = value; }
        }

        public virtual P<int> BudgetProperty
        {
            get { return _BudgetProperty; }
            set { _BudgetProperty = value; }
        }

        public virtual P<bool> AdWatchedProperty
        {
            get { return _AdWatchedProperty; }
            set { _AdWatchedProperty = value; }
        }
        
        /// <summary>
        /// Plain accessors over the P&lt;&gt; wrappers; each reads or writes the wrapper's Value,
        /// which is why they need Bind to have run.
        /// </summary>
        public virtual bool CanActivate 
        {
            get { return CanActivateProperty.Value; }
            set { CanActivateProperty.Value = value; }
        }
        
        public virtual int ActivationCost 
        {
            get { return ActivationCostProperty.Value; }
            set { ActivationCostProperty.Value = value; }
        }
        
        public virtual int Budget 
        {
            get { return BudgetProperty.Value; }
            set { BudgetProperty.Value = value; }
        }
        
        public virtual bool AdWatched 
        {
            get { return AdWatchedProperty.Value; }
            set { AdWatchedProperty.Value = value; }
        }

        public virtual ModelCollection<InventoryItemViewModel> Consumables
        {
            get { return _Consumables; }
            set { _Consumables = value; }
        }

        public virtual ModelCollection<ConsumableViewModel> ActiveConsumables
        {
            get { return _ActiveConsumables; }
            set { _ActiveConsumables = value; }
        }

        public virtual ModelCollection<ConsumableViewModel> SelectedConsumables
        {
            get { return _SelectedConsumables; }
            set { _SelectedConsumables = value; }
        }

        public virtual Signal<CheckActiveConsumablesCommand> CheckActiveConsumables
        {
            get { return _CheckActiveConsumables; }
            set { _CheckActiveConsumables = value; }
        }

        public virtual Signal<ActivateConsumablesCommand> ActivateConsumables
        {
            get { return _ActivateConsumables; }
            set { _ActivateConsumables = value; }
        }

        public virtual Signal<SelectConsumableCommand> SelectConsumable
        {
            get { return _SelectConsumable; }
            set { _SelectConsumable = value; }
        }

        public virtual Signal<UnselectConsumableCommand> UnselectConsumable
        {
            get { return _UnselectConsumable; }
            set { _UnselectConsumable = value; }
        }

        public override void Bind()
        {
            base.Bind();
            // Signals and properties are created before ResetCanActivate, which reads
            // _CanActivateProperty and the cost and budget properties; calling it above them would
            // dereference null.
            CheckActiveConsumables = new Signal<CheckActiveConsumablesCommand>(this);
            ActivateConsumables = new Signal<ActivateConsumablesCommand>(this);
            SelectConsumable = new Signal<SelectConsumableCommand>(this);
            UnselectConsumable = new Signal<UnselectConsumableCommand>(this);
            _CanActivateProperty = new P<bool>(this, "CanActivate");
            _ActivationCostProperty = new P<int>(this, "ActivationCost");
            _BudgetProperty = new P<int>(this, "Budget");
            _AdWatchedProperty = new P<bool>(this, "AdWatched");
            _Consumables = new ModelCollection<Draterex.InventoryItemViewModel>(this, "Consumables");
            _ActiveConsumables = new ModelCollection<Draterex.ConsumableViewModel>(this, "ActiveConsumables");
            _SelectedConsumables = new ModelCollection<Draterex.ConsumableViewModel>(this, "SelectedConsumables");
            ResetCanActivate();
        }
        /// <summary>
        /// Each Execute method wraps a fresh command and pushes it through its signal; no Sender is
        /// filled in here, unlike the view's overloads.
        /// </summary>
        public virtual void ExecuteCheckActiveConsumables()
        {
            CheckActiveConsumables.OnNext(new CheckActiveConsumablesCommand());
        }
        
        public virtual void ExecuteActivateConsumables()
        {
            ActivateConsumables.OnNext(new ActivateConsumablesCommand());
        }
        
        /// <summary>
        /// The chosen consumable travels as the command's Argument; a null argument is passed on as
        /// it is.
        /// </summary>
        public virtual void ExecuteSelectConsumable(ConsumableViewModel argument)
        {
            SelectConsumable.OnNext(new SelectConsumableCommand(){
                    Argument = argument
                });
        }
        
        public virtual void ExecuteUnselectConsumable(ConsumableViewModel argument)
        {
            UnselectConsumable.OnNext(new UnselectConsumableCommand(){
                    Argument = argument
                });
        }

        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // Keys and their order mirror Write; changing a key on one side only breaks round
            // trips of saved data.
            ActivationCost = stream.DeserializeInt("ActivationCost");
            Budget = stream.DeserializeInt("Budget");
            AdWatched = stream.DeserializeBool("AdWatched");
            // Collections are replaced only on deep reads: each is cleared, then refilled from the
            // stream, so a shallow read keeps the current contents.
            if (stream.DeepSerialize)
            {
                Consumables.Clear();
                Consumables.AddRange(stream.DeserializeObjectArray<InventoryItemViewModel>("Consumables"));
            }
            if (stream.DeepSerialize)
            {
                ActiveConsumables.Clear();
                ActiveConsumables.AddRange(stream.DeserializeObjectArray<ConsumableViewModel>("ActiveConsumables"));
            }
            if (stream.DeepSerialize)
            {
                SelectedConsumables.Clear();
                SelectedConsumables.AddRange(stream.DeserializeObjectArray<ConsumableViewModel>("SelectedConsumables"));
            }
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeInt("ActivationCost", ActivationCost);
            stream.SerializeInt("Budget", Budget);
            stream.SerializeBool("AdWatched", AdWatched);
            // Shallow writes omit the three collections, which matches the DeepSerialize checks in
            // Read.
            if (stream.DeepSerialize)
            {
                stream.SerializeArray("Consumables", Consumables);
            }
            if (stream.DeepSerialize)
            {
                stream.SerializeArray("ActiveConsumables", ActiveConsumables);
            }
            if (stream.DeepSerialize)
            {
                stream.SerializeArray("SelectedConsumables", SelectedConsumables);
            }
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            // Names here match the signal names; the two parameterless commands report
            // typeof(void), and the selection commands take a ConsumableViewModel.
            list.Add(new ViewModelCommandInfo("CheckActiveConsumables", CheckActiveConsumables) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("ActivateConsumables", ActivateConsumables) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("SelectConsumable", SelectConsumable) { ParameterType = typeof(ConsumableViewModel) });
            list.Add(new ViewModelCommandInfo("UnselectConsumable", UnselectConsumable) { ParameterType = typeof(ConsumableViewModel) });
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // Only CanActivate sets the last flag, and it is the one property built through
            // ToComputed; the three collections set the first two flags.
            list.Add(new ViewModelPropertyInfo(_CanActivateProperty, false, false, false, true));
            list.Add(new ViewModelPropertyInfo(_ActivationCostProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_BudgetProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_AdWatchedProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_Consumables, true, true, false, false));
            list.Add(new ViewModelPropertyInfo(_ActiveConsumables, true, true, false, false));
            list.Add(new ViewModelPropertyInfo(_SelectedConsumables, true, true, false, false));
        }

        /// <summary>
        /// Only the properties yielded here cause CanActivate to be recomputed. Changes to
        /// AdWatched or the lists trigger nothing unless they are added.
        /// </summary>
        public virtual IEnumerable<IObservableProperty> GetCanActivateDependents()
        {
            yield return ActivationCostProperty;
            yield return BudgetProperty;
            yield break;
        }

        /// <summary>
        /// Can be called again: the previous subscription is disposed first, so computations do not
        /// pile up and fire twice.
        /// </summary>
        public virtual void ResetCanActivate()
        {
            if (_CanActivateDisposable != null)
                _CanActivateDisposable.Dispose();
            // ToComputed makes CanActivate follow ComputeCanActivate whenever a property from
            // GetCanActivateDependents changes, and DisposeWith ties the subscription to this view
            // model's disposal. An override of the dependents only takes effect when this method
            // runs, as it does in Bind.
            _CanActivateDisposable = _CanActivateProperty.ToComputed(ComputeCanActivate, this.GetCanActivateDependents().ToArray()).DisposeWith(this);
        }

        /// <summary>
        /// Returns false here, so CanActivate stays false unless a subclass overrides it, as
        /// ConsumableManagerViewModel does with its gold check.
        /// </summary>
        public virtual bool ComputeCanActivate()
        {
            return false;
        }
    }
}
