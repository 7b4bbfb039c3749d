/*
 * Holds only the ResetTutorials signal, which Bind creates and FillCommands lists as a
 * parameterless command; it has no serialized state of its own. ExecuteResetTutorials pushes a new
 * command through the signal, and the reset controller routes it to its ResetTutorials method.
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
    /// Sends ResetTutorials, which marks every tutorial unfinished again.
    /// </summary>
    public class TutorialResetViewModelBase : ViewModel {
    
        /// <summary>
        /// Null until Bind runs.
        /// </summary>
        private Signal<ResetTutorialsCommand> _ResetTutorials;

        public TutorialResetViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    

        public virtual Signal<ResetTutorialsCommand> ResetTutorials
        {
            get { return _ResetTutorials; }
            set { _ResetTutorials = value; }
        }

        public override void Bind()
        {
            base.Bind();
            ResetTutorials = new Signal<ResetTutorialsCommand>(this);
        }
        
        public virtual void ExecuteResetTutorials()
        {
            // Throws if called before Bind; each call sends a new command object.
            ResetTutorials.OnNext(new ResetTutorialsCommand());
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
            // Listing the signal lets the framework find the command by the name ResetTutorials.
            list.Add(new ViewModelCommandInfo("ResetTutorials", ResetTutorials) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
        }
    }
}
