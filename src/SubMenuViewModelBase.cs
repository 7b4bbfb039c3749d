/*
 * Holds a sub-menu's observable state: a SubMenuStateMachine named State, three flag properties
 * and three command signals. Bind creates all of them and subscribes each signal to its matching
 * trigger, so OpenSubMenu reaches the state machine as MenuOpen, CloseSubMenu as MenuClose and
 * FinishAnimation as MenuFinish. Views bind to StateProperty and the flags, and a controller can
 * set the signals' actions. Read and Write save the current state by its name along with the three
 * flags.
 */
using System.Collections.Generic;
using uFrame.MVVM;
using UniRx;
using uFrame.Kernel;
using Invert.StateMachine;
namespace Draterex
{
    /// <summary>
    /// A menu of the menu stack: its open/close state machine, its flags, and the commands that
    /// drive the state machine.
    /// </summary>
    public class SubMenuViewModelBase : ViewModel
    {
        /// <summary>
        /// All of these stay null until Bind. The wrapper properties such as State and PopUp read
        /// through them, so using those earlier throws NullReferenceException.
        /// </summary>
        private SubMenuStateMachine _StateProperty;
        private P<bool> _PopUpProperty;
        private P<bool> _CanCloseStackProperty;
        private P<bool> _SkipAnimationProperty;
        private Signal<OpenSubMenuCommand> _OpenSubMenu;
        private Signal<CloseSubMenuCommand> _CloseSubMenu;
        private Signal<FinishAnimationCommand> _FinishAnimation;
        
        public SubMenuViewModelBase(IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
        
        public virtual SubMenuStateMachine StateProperty
        {
            get
            {
                return _StateProperty;
            }
            set
            {
                _StateProperty = value;
            }
        }
        
        /// <summary>
        /// Reads and writes the machine's current value; the getter returns whichever State
        /// instance the machine holds, for example its MenuIdle after an open followed by a finish.
        /// </summary>
        public virtual State State
        {
            get
            {
                return StateProperty.Value;
            }
            set
            {
                StateProperty.Value = value;
            }
        }
        
        public virtual P<bool> PopUpProperty
        {
            get
            {
                return _PopUpProperty;
            }
            set
            {
                _PopUpProperty = value;
            }
        }
        
        public virtual P<bool> CanCloseStackProperty
        {
            get
            {
                return _CanCloseStackProperty;
            }
            set
            {
                _CanCloseStackProperty = value;
            }
        }
        
        public virtual P<bool> SkipAnimationProperty
        {
            get
            {
                return _SkipAnimationProperty;
            }
            set
            {
                _SkipAnimationProperty = value;
            }
        }
        
        /// <summary>
        /// Each flag wraps the Value of its P&lt;bool&gt;, so reads and writes go to the observable
        /// property that views bind to.
        /// </summary>
        public virtual bool PopUp
        {
            get
            {
                return PopUpProperty.Value;
            }
            set
            {
                PopUpProperty.Value = value;
            }
        }
        
        public virtual bool CanCloseStack
        {
            get
            {
                return CanCloseStackProperty.Value;
            }
            set
            {
                CanCloseStackProperty.Value = value;
            }
        }
        
        public virtual bool SkipAnimation
        {
            get
            {
                return SkipAnimationProperty.Value;
            }
            set
            {
                SkipAnimationProperty.Value = value;
            }
        }
        
        public virtual Signal<OpenSubMenuCommand> OpenSubMenu
        {
            get
            {
                return _OpenSubMenu;
            }
            set
            {
                _OpenSubMenu = value;
            }
        }
        
        public virtual Signal<CloseSubMenuCommand> CloseSubMenu
        {
            get
            {
                return _CloseSubMenu;
            }
            set
            {
                _CloseSubMenu = value;
            }
        }
        
        public virtual Signal<FinishAnimationCommand> FinishAnimation
        {
            get
            {
                return _FinishAnimation;
            }
            set
            {
                _FinishAnimation = value;
            }
        }
        
        /// <summary>
        /// Each command only fires a trigger on the state machine; a trigger with no transition
        /// from the current state changes nothing.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            // The lambdas below read StateProperty only when a command arrives, so they use the
            // machine created a few lines down.
            OpenSubMenu = new Signal<OpenSubMenuCommand>(this);
            CloseSubMenu = new Signal<CloseSubMenuCommand>(this);
            FinishAnimation = new Signal<FinishAnimationCommand>(this);
            _PopUpProperty = new P<bool>(this, "PopUp");
            _CanCloseStackProperty = new P<bool>(this, "CanCloseStack");
            _SkipAnimationProperty = new P<bool>(this, "SkipAnimation");
            // The name "State" matches the key that Read and Write use.
            _StateProperty = new SubMenuStateMachine(this, "State");
            // Pushing true on a trigger asks the machine to follow that trigger's transition from
            // the current state. For example, OpenSubMenu in MenuPrimed moves the machine to
            // MenuAnimateOpen.
            OpenSubMenu.Subscribe<OpenSubMenuCommand>(_ => {
                    StateProperty.MenuOpen.OnNext(true);
                });
            CloseSubMenu.Subscribe<CloseSubMenuCommand>(_ => {
                    StateProperty.MenuClose.OnNext(true);
                });
            FinishAnimation.Subscribe<FinishAnimationCommand>(_ => {
                    StateProperty.MenuFinish.OnNext(true);
                });
        }
        
        /// <summary>
        /// Unlike the view's Execute methods, these create the command without setting Sender.
        /// </summary>
        public virtual void ExecuteOpenSubMenu()
        {
            this.OpenSubMenu.OnNext(new OpenSubMenuCommand());
        }
        
        public virtual void ExecuteCloseSubMenu()
        {
            this.CloseSubMenu.OnNext(new CloseSubMenuCommand());
        }
        
        public virtual void ExecuteFinishAnimation()
        {
            this.FinishAnimation.OnNext(new FinishAnimationCommand());
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // Restores the state from its saved name on the existing machine rather than building
            // a new one, so Bind must have run first.
            this._StateProperty.SetState(stream.DeserializeString("State"));
            // These keys match those in Write, so a stream written by Write round-trips the state
            // name and the three flags.
            this.PopUp = stream.DeserializeBool("PopUp");
            this.CanCloseStack = stream.DeserializeBool("CanCloseStack");
            this.SkipAnimation = stream.DeserializeBool("SkipAnimation");
        }
        
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            // Saves the state by its Name, for example the string "MenuIdle" for an open menu,
            // which Read later hands back to SetState.
            stream.SerializeString("State", this.State.Name);
            stream.SerializeBool("PopUp", this.PopUp);
            stream.SerializeBool("CanCloseStack", this.CanCloseStack);
            stream.SerializeBool("SkipAnimation", this.SkipAnimation);
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            // Registers the three command signals under their names, each taking no parameter.
            list.Add(new ViewModelCommandInfo("OpenSubMenu", OpenSubMenu) {ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("CloseSubMenu", CloseSubMenu) {ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("FinishAnimation", FinishAnimation) {ParameterType = typeof(void)});
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // All four properties are registered with every flag false, unlike the collection in
            // SharedElementViewModelBase, which sets two of them.
            list.Add(new ViewModelPropertyInfo(_StateProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_PopUpProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_CanCloseStackProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_SkipAnimationProperty, false, false, false, false));
        }
    }
}
