/*
 * Gives every tutorial part two parameterless signals, ActivatePart and FinishPart, which Bind
 * creates and FillProperties publishes to the framework as commands. ExecuteActivatePart and
 * ExecuteFinishPart each push a new command through their signal. The part controller assigns the
 * signals' actions, so those calls reach its ActivatePart and FinishPart methods. The part holds
 * no serialized state of its own.
 */
using System.Collections.Generic;
using Draterex;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.Serialization;

namespace Draterex
{
    /// <summary>
    /// One step of a tutorial section: ActivatePart starts it and FinishPart ends it.
    /// </summary>
    public class TutorialPartViewModelBase : ViewModel {
    
        private Signal<ActivatePartCommand> _ActivatePart;

        private Signal<FinishPartCommand> _FinishPart;

        public TutorialPartViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    

        public virtual Signal<ActivatePartCommand> ActivatePart
        {
            get { return _ActivatePart; }
            set { _ActivatePart = value; }
        }

        public virtual Signal<FinishPartCommand> FinishPart
        {
            get { return _FinishPart; }
            set { _FinishPart = value; }
        }

        public override void Bind()
        {
            base.Bind();
            // The subclasses shown create their own signals and properties after calling
            // base.Bind, so these two signals exist first.
            ActivatePart = new Signal<ActivatePartCommand>(this);
            FinishPart = new Signal<FinishPartCommand>(this);
        }
        
        public virtual void ExecuteActivatePart()
        {
            // Throws if called before Bind, because the signal is still null.
            ActivatePart.OnNext(new ActivatePartCommand());
        }
        
        public virtual void ExecuteFinishPart()
        {
            FinishPart.OnNext(new FinishPartCommand());
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            // Both commands are listed with a ParameterType of void, since neither carries any
            // data.
            list.Add(new ViewModelCommandInfo("ActivatePart", ActivatePart) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("FinishPart", FinishPart) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
        }
    }
}
