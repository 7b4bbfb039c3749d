/*
 * Models a sub-menu's open and close cycle as four states joined by three triggers. Each trigger
 * and state is created lazily by its property, so Compose, StartState and the view model all see
 * the same instance. Compose builds every transition, registers it in Transitions, binds it to its
 * trigger on the source state, and adds the state to the list. MenuPrimed and MenuIdle each react
 * to one trigger, and the two animating states react to two. The state classes hold their
 * transitions and expose one method per transition.
 */
using System;
using Invert.StateMachine;
using System.Collections.Generic;

namespace Draterex{
    /// <summary>
    /// Sub-menu life: Primed goes to AnimateOpen on MenuOpen, and AnimateOpen to Idle on
    /// MenuFinish. Idle goes to AnimateClose on MenuClose, and AnimateClose to Primed on
    /// MenuFinish. A menu that is still opening can be closed, and one that is still closing can
    /// be opened again.
    /// </summary>
    public class SubMenuStateMachine : StateMachine
    {
        /// <summary>
        /// Triggers are kept in fields and built on the first read of their property; each is named
        /// after the transitions it fires.
        /// </summary>
        private StateMachineTrigger _MenuOpen;
        private StateMachineTrigger _MenuClose;
        private StateMachineTrigger _MenuFinish;
        /// <summary>
        /// States follow the same lazy pattern. A setter swaps the instance, and the swap only
        /// reaches the transition graph if it happens before Compose runs.
        /// </summary>
        private MenuPrimed _MenuPrimed;
        private MenuAnimateOpen _MenuAnimateOpen;
        private MenuIdle _MenuIdle;
        private MenuAnimateClose _MenuAnimateClose;

        public SubMenuStateMachine(uFrame.MVVM.ViewModel vm, string propertyName) : 
            base(vm, propertyName)
        {
        }

        /// <summary>
        /// The parameterless form passes a null view model and an empty property name to the base.
        /// </summary>
        public SubMenuStateMachine() : 
            base(null, String.Empty)
        {
        }
        
        /// <summary>
        /// Every menu starts closed, in MenuPrimed.
        /// </summary>
        public override State StartState
        {
            get
            {
                return MenuPrimed;
            }
        }

        public virtual StateMachineTrigger MenuOpen
        {
            get
            {
                // The trigger is created once and reused, so the one Compose registers is the same
                // one SubMenuViewModelBase fires through this property.
                if (_MenuOpen == null)
                {
                    _MenuOpen = new StateMachineTrigger(this, "MenuOpen");
                }
                return _MenuOpen;
            }
            set
            {
                _MenuOpen = value;
            }
        }

        public virtual StateMachineTrigger MenuClose
        {
            get
            {
                if (_MenuClose == null)
                {
                    _MenuClose = new StateMachineTrigger(this, "MenuClose");
                }
                return _MenuClose;
            }
            set
            {
                _MenuClose = value;
            }
        }

        public virtual StateMachineTrigger MenuFinish
        {
            get
            {
                if (_MenuFinish == null)
                {
                    _MenuFinish = new StateMachineTrigger(this, "MenuFinish");
                }
                return _MenuFinish;
            }
            set
            {
                _MenuFinish = value;
            }
        }

        public virtual MenuPrimed MenuPrimed
        {
            get
            {
                if (_MenuPrimed == null)
                {
                    _MenuPrimed = new MenuPrimed();
                }
                return _MenuPrimed;
            }
            set
            {
                _MenuPrimed = value;
            }
        }

        public virtual MenuAnimateOpen MenuAnimateOpen
        {
            get
            {
                if (_MenuAnimateOpen == null)
                {
                    _MenuAnimateOpen = new MenuAnimateOpen();
                }
                return _MenuAnimateOpen;
            }
            set
            {
                _MenuAnimateOpen = value;
            }
        }

        public virtual MenuIdle MenuIdle
        {
            get
            {
                if (_MenuIdle == null)
                {
                    _MenuIdle = new MenuIdle();
                }
                return _MenuIdle;
            }
            set
            {
                _MenuIdle = value;
            }
        }

        public virtual MenuAnimateClose MenuAnimateClose
        {
            get
            {
                if (_MenuAnimateClose == null)
                {
                    _MenuAnimateClose = new MenuAnimateClose();
                }
                return _MenuAnimateClose;
            }
            set
            {
                _MenuAnimateClose = value;
            }
        }

        public override void Compose(List<State> states){
            base.Compose(states);
            // Every state block follows the same order: create the transition object on the state,
            // add it to Transitions, map the trigger to it, point the state back at this machine,
            // then list the state. Giving a state a new trigger needs all of these steps.
            this.MenuPrimed.MenuOpen = new StateTransition("MenuOpen", MenuPrimed, MenuAnimateOpen);
            Transitions.Add(this.MenuPrimed.MenuOpen);
            this.MenuPrimed.AddTrigger(MenuOpen, this.MenuPrimed.MenuOpen);
            this.MenuPrimed.StateMachine = this;
            states.Add(this.MenuPrimed);

            this.MenuAnimateOpen.MenuFinish = new StateTransition("MenuFinish", MenuAnimateOpen, MenuIdle);
            Transitions.Add(this.MenuAnimateOpen.MenuFinish);
            // This second transition lets a close interrupt the opening animation. For example,
            // Open then Close before Finish ends in MenuAnimateClose, and the next Finish lands in
            // MenuPrimed, not MenuIdle.
            this.MenuAnimateOpen.MenuClose = new StateTransition("MenuClose", MenuAnimateOpen, MenuAnimateClose);
            Transitions.Add(this.MenuAnimateOpen.MenuClose);
            this.MenuAnimateOpen.AddTrigger(MenuFinish, this.MenuAnimateOpen.MenuFinish);
            this.MenuAnimateOpen.AddTrigger(MenuClose, this.MenuAnimateOpen.MenuClose);
            this.MenuAnimateOpen.StateMachine = this;
            states.Add(this.MenuAnimateOpen);

            this.MenuIdle.MenuClose = new StateTransition("MenuClose", MenuIdle, MenuAnimateClose);
            Transitions.Add(this.MenuIdle.MenuClose);
            this.MenuIdle.AddTrigger(MenuClose, this.MenuIdle.MenuClose);
            this.MenuIdle.StateMachine = this;
            states.Add(this.MenuIdle);

            this.MenuAnimateClose.MenuFinish = new StateTransition("MenuFinish", MenuAnimateClose, MenuPrimed);
            Transitions.Add(this.MenuAnimateClose.MenuFinish);
            // This is the mirror case: Close then Open before Finish returns to MenuAnimateOpen,
            // so the next Finish lands in MenuIdle.
            this.MenuAnimateClose.MenuOpen = new StateTransition("MenuOpen", MenuAnimateClose, MenuAnimateOpen);
            Transitions.Add(this.MenuAnimateClose.MenuOpen);
            this.MenuAnimateClose.AddTrigger(MenuFinish, this.MenuAnimateClose.MenuFinish);
            this.MenuAnimateClose.AddTrigger(MenuOpen, this.MenuAnimateClose.MenuOpen);
            this.MenuAnimateClose.StateMachine = this;
            states.Add(this.MenuAnimateClose);
        }
    }

    #region States
    /// <summary>
    /// SubMenuViewModelBase.Write stores this Name string as the saved State, and Read passes the
    /// stored string to SetState. Changing the name therefore changes what is saved and what is
    /// expected on load.
    /// </summary>
    public class MenuPrimed : State
    {
        public override string Name { get { return "MenuPrimed"; } }

        /// <summary>
        /// This is set only by Compose; before Compose runs it is null and MenuOpenTransition has
        /// no transition to take.
        /// </summary>
        public StateTransition MenuOpen { get; set; }


        public virtual void MenuOpenTransition()
        {
            this.Transition(MenuOpen);
        }

    }

    public class MenuAnimateOpen : State
    {
        public override string Name { get { return "MenuAnimateOpen"; } }

        public StateTransition MenuFinish { get; set; }

        public StateTransition MenuClose { get; set; }


        /// <summary>
        /// Each of these methods performs one of the transitions that Compose stored on this state.
        /// </summary>
        public virtual void MenuFinishTransition()
        {
            this.Transition(MenuFinish);
        }
        public virtual void MenuCloseTransition()
        {
            this.Transition(MenuClose);
        }

    }

    public class MenuIdle : State
    {
        public override string Name { get { return "MenuIdle"; } }

        /// <summary>
        /// Idle holds only MenuClose, so opening an already open menu has no transition to follow.
        /// </summary>
        public StateTransition MenuClose { get; set; }


        public virtual void MenuCloseTransition()
        {
            this.Transition(MenuClose);
        }

    }

    public class MenuAnimateClose : State
    {
        public override string Name { get { return "MenuAnimateClose"; } }

        /// <summary>
        /// Both transitions leave this state: Finish completes the close and Open reverses it.
        /// </summary>
        public StateTransition MenuFinish { get; set; }

        public StateTransition MenuOpen { get; set; }


        public virtual void MenuFinishTransition()
        {
            this.Transition(MenuFinish);
        }
        public virtual void MenuOpenTransition()
        {
            this.Transition(MenuOpen);
        }

    }

    #endregion

}
