/*
 * Adds the GoalReached signal to a tutorial part and exposes it to the framework as a command with
 * no parameter. ExecuteGoalReached pushes a new command through the signal. The goal controller
 * assigns the signal's action, so that command reaches its GoalReached method. The signal exists
 * only after Bind.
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
    /// A part that ends when its goal is reached (GoalReached).
    /// </summary>
    public class TutorialGoalViewModelBase : TutorialPartViewModel {
    
        private Signal<GoalReachedCommand> _GoalReached;

        public TutorialGoalViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    

        public virtual Signal<GoalReachedCommand> GoalReached
        {
            get { return _GoalReached; }
            set { _GoalReached = value; }
        }

        public override void Bind()
        {
            base.Bind();
            // Created after base.Bind, which sets up ActivatePart and FinishPart, so all three
            // signals exist once Bind returns.
            GoalReached = new Signal<GoalReachedCommand>(this);
        }
        
        public virtual void ExecuteGoalReached()
        {
            // Sends a new command object on each call; calling before Bind throws because the
            // signal is still null.
            GoalReached.OnNext(new GoalReachedCommand());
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
            list.Add(new ViewModelCommandInfo("GoalReached", GoalReached) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
        }
    }
}
