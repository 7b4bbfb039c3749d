// Stand-in for uFrame 1.x state machines (Invert.StateMachine): StateMachine (an observable P<State>), State, triggers, transitions.
using System;
using System.Collections.Generic;
using System.Linq;
using uFrame.MVVM;

namespace Invert.StateMachine
{
    // Starts at StartState; Compose runs once, before the first use. A trigger fires only the
    // transition that the current state maps for it.
    public class StateMachine : P<State>
    {
        bool composing, composed;

        public StateMachine(ViewModel vm, string propertyName) : base(vm, propertyName) { }

        public virtual State StartState => null;

        public List<State> States { get; } = new List<State>();
        public List<StateTransition> Transitions { get; } = new List<StateTransition>();
        public List<StateMachineTrigger> Triggers { get; } = new List<StateMachineTrigger>();

        public State State => Value;

        public virtual void Compose(List<State> states) { }

        void EnsureComposed()
        {
            if (composed || composing) return;
            composing = true;
            Compose(States);
            foreach (var s in States) if (s.StateMachine == null) s.StateMachine = this;
            SetValueSilently(StartState);
            composed = true;
            composing = false;
        }

        public override State Value
        {
            get { EnsureComposed(); return base.Value; }
            set
            {
                EnsureComposed();
                var old = base.Value;
                if (old != null && old != value) old.OnExit(value);
                base.Value = value;
                if (value != null && old != value) value.OnEnter(old);
            }
        }

        public void Trigger(StateMachineTrigger trigger)
        {
            EnsureComposed();
            var current = base.Value;
            if (current != null && current.Triggers.TryGetValue(trigger, out var transition))
                Transition(transition);
        }

        public void Transition(StateTransition transition)
        {
            EnsureComposed();
            if (transition == null || transition.To == null) return;
            if (transition.From != null && transition.From != base.Value) return;
            Value = transition.To;
        }

        // The transition of that name from the current state, if there is one.
        public void Transition(string transitionName)
        {
            EnsureComposed();
            var current = base.Value;
            var t = current == null ? null : current.Triggers.Values.FirstOrDefault(x => x.Name == transitionName)
                ?? Transitions.FirstOrDefault(x => x.Name == transitionName && x.From == current);
            if (t != null) Transition(t);
        }

        public void SetState(string stateName)
        {
            EnsureComposed();
            var s = States.FirstOrDefault(x => x.Name == stateName);
            if (s != null) Value = s;
        }

        public void SetState<TState>() where TState : State
        {
            EnsureComposed();
            var s = States.OfType<TState>().FirstOrDefault();
            if (s != null) Value = s;
        }
    }

    public class State
    {
        public virtual string Name => GetType().Name;
        public StateMachine StateMachine { get; set; }
        public Dictionary<StateMachineTrigger, StateTransition> Triggers { get; } = new Dictionary<StateMachineTrigger, StateTransition>();

        public void AddTrigger(StateMachineTrigger trigger, StateTransition transition) => Triggers[trigger] = transition;

        public void Transition(StateTransition transition) => StateMachine?.Transition(transition);

        public virtual void OnEnter(State previous) { }
        public virtual void OnExit(State next) { }

        public override string ToString() => Name;
    }

    public class StateTransition
    {
        public StateTransition(string name, State from, State to) { Name = name; From = from; To = to; }
        public string Name { get; set; }
        public State From { get; set; }
        public State To { get; set; }
    }

    // OnNext(true) fires the trigger on its machine.
    public class StateMachineTrigger : IObserver<bool>
    {
        public StateMachineTrigger(StateMachine stateMachine, string name)
        {
            StateMachine = stateMachine; Name = name;
            stateMachine?.Triggers.Add(this);
        }

        public StateMachine StateMachine { get; set; }
        public string Name { get; set; }

        public void OnNext(bool value) => StateMachine?.Trigger(this);
        public void OnError(Exception error) { }
        public void OnCompleted() { }
    }
}
