/*
 * Game-flow state machine with five states and six named triggers, composed into a fixed
 * transition graph. It starts in GameSettingUp. GameSetup leads to GameReady and GameStart leads
 * to GameOngoing. GamePause and GameUnpause switch between GameOngoing and GamePaused, and
 * GameFinish goes from GameOngoing to GameOver. GameReset returns GameOver, GameOngoing or
 * GamePaused to GameReady. Triggers and states are created lazily by their properties and reused,
 * so Compose and callers share the same instances. A trigger moves the machine only from states
 * that map it in Compose.
 */
using System;
using Invert.StateMachine;
using System.Collections.Generic;

namespace Draterex{
    public class GameStateMachine : StateMachine
    {
        /// <summary>
        /// One backing field per trigger and per state; each stays null until its property is first
        /// read or set.
        /// </summary>
        private StateMachineTrigger _GameStart;
        private StateMachineTrigger _GameFinish;
        private StateMachineTrigger _GamePause;
        private StateMachineTrigger _GameUnpause;
        private StateMachineTrigger _GameReset;
        private StateMachineTrigger _GameSetup;
        private GameReady _GameReady;
        private GameOver _GameOver;
        private GameOngoing _GameOngoing;
        private GamePaused _GamePaused;
        private GameSettingUp _GameSettingUp;

        /// <summary>
        /// Hands the view model and property name to the base StateMachine; the parameterless
        /// constructor below passes null and an empty string instead.
        /// </summary>
        public GameStateMachine(uFrame.MVVM.ViewModel vm, string propertyName) : 
            base(vm, propertyName)
        {
        }
        public GameStateMachine() : 
            base(null, String.Empty)
        {
        }
        
        public override State StartState
        {
            get
            {
                // Reading this creates the GameSettingUp instance if needed, the same one Compose
                // wires, so the machine begins where only the GameSetup trigger applies.
                return GameSettingUp;
            }
        }

        public virtual StateMachineTrigger GameStart
        {
            get
            {
                if (_GameStart == null)
                {
                    // The name given here matches the StateTransition name used for this trigger
                    // in Compose, for example "GameStart" for both.
                    _GameStart = new StateMachineTrigger(this, "GameStart");
                }
                return _GameStart;
            }
            // Replacing a trigger after Compose leaves the states mapped to the old instance,
            // since AddTrigger received the object read at that time.
            set
            {
                _GameStart = value;
            }
        }

        public virtual StateMachineTrigger GameFinish
        {
            get
            {
                if (_GameFinish == null)
                {
                    _GameFinish = new StateMachineTrigger(this, "GameFinish");
                }
                return _GameFinish;
            }
            set
            {
                _GameFinish = value;
            }
        }

        public virtual StateMachineTrigger GamePause
        {
            get
            {
                if (_GamePause == null)
                {
                    _GamePause = new StateMachineTrigger(this, "GamePause");
                }
                return _GamePause;
            }
            set
            {
                _GamePause = value;
            }
        }

        public virtual StateMachineTrigger GameUnpause
        {
            get
            {
                if (_GameUnpause == null)
                {
                    _GameUnpause = new StateMachineTrigger(this, "GameUnpause");
                }
                return _GameUnpause;
            }
            set
            {
                _GameUnpause = value;
            }
        }

        /// <summary>
        /// One trigger shared by three states: GameOver, GameOngoing and GamePaused each map it to
        /// their own transition, and all of them end in GameReady.
        /// </summary>
        public virtual StateMachineTrigger GameReset
        {
            get
            {
                if (_GameReset == null)
                {
                    _GameReset = new StateMachineTrigger(this, "GameReset");
                }
                return _GameReset;
            }
            set
            {
                _GameReset = value;
            }
        }

        public virtual StateMachineTrigger GameSetup
        {
            get
            {
                if (_GameSetup == null)
                {
                    _GameSetup = new StateMachineTrigger(this, "GameSetup");
                }
                return _GameSetup;
            }
            set
            {
                _GameSetup = value;
            }
        }

        /// <summary>
        /// States, like triggers, are built on first read; swapping one through a setter after
        /// Compose leaves the transitions pointing at the old instance.
        /// </summary>
        public virtual GameReady GameReady
        {
            get
            {
                if (_GameReady == null)
                {
                    _GameReady = new GameReady();
                }
                return _GameReady;
            }
            set
            {
                _GameReady = value;
            }
        }

        public virtual GameOver GameOver
        {
            get
            {
                if (_GameOver == null)
                {
                    _GameOver = new GameOver();
                }
                return _GameOver;
            }
            set
            {
                _GameOver = value;
            }
        }

        public virtual GameOngoing GameOngoing
        {
            get
            {
                if (_GameOngoing == null)
                {
                    _GameOngoing = new GameOngoing();
                }
                return _GameOngoing;
            }
            set
            {
                _GameOngoing = value;
            }
        }

        public virtual GamePaused GamePaused
        {
            get
            {
                if (_GamePaused == null)
                {
                    _GamePaused = new GamePaused();
                }
                return _GamePaused;
            }
            set
            {
                _GamePaused = value;
            }
        }

        public virtual GameSettingUp GameSettingUp
        {
            get
            {
                if (_GameSettingUp == null)
                {
                    _GameSettingUp = new GameSettingUp();
                }
                return _GameSettingUp;
            }
            set
            {
                _GameSettingUp = value;
            }
        }
        

        public override void Compose(List<State> states){
            // Base composition runs first. Then each state gets its outgoing transitions, adds
            // them to Transitions, maps each trigger to its transition, takes a back-reference to
            // this machine and is appended to states.
            base.Compose(states);
            // The transition is stored on the state before AddTrigger reads that property;
            // reversing the two steps would map the trigger to null.
            this.GameReady.GameStart = new StateTransition("GameStart", GameReady, GameOngoing);
            Transitions.Add(this.GameReady.GameStart);
            this.GameReady.AddTrigger(GameStart, this.GameReady.GameStart);
            this.GameReady.StateMachine = this;
            states.Add(this.GameReady);

            this.GameOver.GameReset = new StateTransition("GameReset", GameOver, GameReady);
            Transitions.Add(this.GameOver.GameReset);
            this.GameOver.AddTrigger(GameReset, this.GameOver.GameReset);
            this.GameOver.StateMachine = this;
            states.Add(this.GameOver);

            // GameOngoing has three exits: GamePause moves it to GamePaused, and GameReset from
            // here skips GameOver and returns straight to GameReady.
            this.GameOngoing.GamePause = new StateTransition("GamePause", GameOngoing, GamePaused);
            Transitions.Add(this.GameOngoing.GamePause);
            this.GameOngoing.GameFinish = new StateTransition("GameFinish", GameOngoing, GameOver);
            Transitions.Add(this.GameOngoing.GameFinish);
            this.GameOngoing.GameReset = new StateTransition("GameReset", GameOngoing, GameReady);
            Transitions.Add(this.GameOngoing.GameReset);
            this.GameOngoing.AddTrigger(GamePause, this.GameOngoing.GamePause);
            this.GameOngoing.AddTrigger(GameFinish, this.GameOngoing.GameFinish);
            this.GameOngoing.AddTrigger(GameReset, this.GameOngoing.GameReset);
            this.GameOngoing.StateMachine = this;
            states.Add(this.GameOngoing);

            // GamePaused can resume into GameOngoing or reset; it has no GameFinish mapping, so
            // reaching GameOver takes an unpause first.
            this.GamePaused.GameUnpause = new StateTransition("GameUnpause", GamePaused, GameOngoing);
            Transitions.Add(this.GamePaused.GameUnpause);
            this.GamePaused.GameReset = new StateTransition("GameReset", GamePaused, GameReady);
            Transitions.Add(this.GamePaused.GameReset);
            this.GamePaused.AddTrigger(GameUnpause, this.GamePaused.GameUnpause);
            this.GamePaused.AddTrigger(GameReset, this.GamePaused.GameReset);
            this.GamePaused.StateMachine = this;
            states.Add(this.GamePaused);

            // GameSettingUp leaves only through GameSetup, and no transition in the graph leads
            // back to it, so a reset lands in GameReady rather than setup.
            this.GameSettingUp.GameSetup = new StateTransition("GameSetup", GameSettingUp, GameReady);
            Transitions.Add(this.GameSettingUp.GameSetup);
            this.GameSettingUp.AddTrigger(GameSetup, this.GameSettingUp.GameSetup);
            this.GameSettingUp.StateMachine = this;
            states.Add(this.GameSettingUp);
        }
    }

    #region States
    /// <summary>
    /// Waiting state whose only exit is GameStart to GameOngoing; the transition property stays
    /// null until Compose assigns it.
    /// </summary>
    public class GameReady : State
    {
        public override string Name { get { return "GameReady"; } }

        public StateTransition GameStart { get; set; }


        /// <summary>
        /// Passes the stored transition to the base Transition; before Compose this passes null,
        /// and the same holds for every transition method below.
        /// </summary>
        public virtual void GameStartTransition()
        {
            this.Transition(GameStart);
        }

    }

    /// <summary>
    /// State left only through GameReset, which returns to GameReady rather than GameSettingUp.
    /// </summary>
    public class GameOver : State
    {
        public override string Name { get { return "GameOver"; } }

        public StateTransition GameReset { get; set; }


        public virtual void GameResetTransition()
        {
            this.Transition(GameReset);
        }

    }

    /// <summary>
    /// Running state with three transition properties, one for each trigger mapped to it in
    /// Compose.
    /// </summary>
    public class GameOngoing : State
    {
        public override string Name { get { return "GameOngoing"; } }

        public StateTransition GamePause { get; set; }

        public StateTransition GameFinish { get; set; }

        public StateTransition GameReset { get; set; }


        public virtual void GamePauseTransition()
        {
            this.Transition(GamePause);
        }
        public virtual void GameFinishTransition()
        {
            this.Transition(GameFinish);
        }
        public virtual void GameResetTransition()
        {
            this.Transition(GameReset);
        }

    }

    /// <summary>
    /// Paused state, left by GameUnpause back to GameOngoing or by GameReset to GameReady.
    /// </summary>
    public class GamePaused : State
    {
        public override string Name { get { return "GamePaused"; } }

        public StateTransition GameUnpause { get; set; }
        public StateTransition GameReset { get; set; }
   

        public virtual void GameUnpauseTransition()
        {
            this.Transition(GameUnpause);
        }
        public virtual void GameResetTransition()
        {
            this.Transition(GameReset);
        }

    }

    /// <summary>
    /// Start state; GameSetup, leading to GameReady, is its only transition.
    /// </summary>
    public class GameSettingUp : State
    {
        public override string Name { get { return "GameSettingUp"; } }

        public StateTransition GameSetup { get; set; }


        public virtual void GameSetupTransition()
        {
            this.Transition(GameSetup);
        }

    }

    #endregion

}
