/*
 * Holds the menu manager's view-model state: six single-value holders, three collections of
 * sub-menu and shared-element view models, and six command signals. Bind must run before anything
 * else, because it creates every one of these objects and until then each backing field is null.
 * The Execute methods push command objects into the signals. FillCommands and FillProperties list
 * those same signals and holders by name. Read and Write move the values through an
 * ISerializerStream in a matching order, and they carry the focused menu and the collections only
 * when the stream is deep.
 */
using System.Collections.Generic;
using uFrame.MVVM;
using UniRx;
using uFrame.Kernel;
namespace Draterex
{
    public class MenuManagerViewModelBase : ViewModel
    {
        /// <summary>
        /// Each field here is created in Bind with the name that matches its plain-value property.
        /// </summary>
        private P<bool> _MenuActiveProperty;
        /// <summary>
        /// Unlike the boolean and string holders, this one refers to another view model, so Read
        /// and Write carry it only on deep streams.
        /// </summary>
        private P<SubMenuViewModel> _MenuFocusProperty;
        private P<bool> _TransitionInProgressProperty;
        private P<string> _CurrentSceneProperty;
        private P<bool> _BlockHardwareButtonsProperty;
        private P<bool> _BlockTransitionsProperty;
        /// <summary>
        /// Menus and MenuStack hold the same element type, and nothing in this class keeps the two
        /// collections in step with each other.
        /// </summary>
        private ModelCollection<SubMenuViewModel> _Menus;
        private ModelCollection<SubMenuViewModel> _MenuStack;
        private ModelCollection<SharedElementViewModel> _SharedElements;
        /// <summary>
        /// Each Signal field is created in Bind with this view model as its owner, and it receives
        /// the command objects built by the matching Execute method.
        /// </summary>
        private Signal<TransitionSimulCommand> _TransitionSimul;
        private Signal<CloseCurrentMenuCommand> _CloseCurrentMenu;
        private Signal<TransitionAddCommand> _TransitionAdd;
        private Signal<DisableMenuCommand> _DisableMenu;
        private Signal<AddMenuStackCommand> _AddMenuStack;
        private Signal<TransitionPopupCommand> _TransitionPopup;
        
        
        /// <summary>
        /// Only forwards the aggregator and creates no fields, so every holder, collection and
        /// signal stays null until Bind runs.
        /// </summary>
        public MenuManagerViewModelBase(IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
        
        /// <summary>
        /// Setting a *Property swaps the holder object itself, so the matching plain property then
        /// reads and writes the new holder; Bind overwrites whatever was set before it.
        /// </summary>
        public virtual P<bool> MenuActiveProperty
        {
            get
            {
                return _MenuActiveProperty;
            }
            set
            {
                _MenuActiveProperty = value;
            }
        }
        
        public virtual P<SubMenuViewModel> MenuFocusProperty
        {
            get
            {
                return _MenuFocusProperty;
            }
            set
            {
                _MenuFocusProperty = value;
            }
        }
        
        public virtual P<bool> TransitionInProgressProperty
        {
            get
            {
                return _TransitionInProgressProperty;
            }
            set
            {
                _TransitionInProgressProperty = value;
            }
        }
        
        public virtual P<string> CurrentSceneProperty
        {
            get
            {
                return _CurrentSceneProperty;
            }
            set
            {
                _CurrentSceneProperty = value;
            }
        }
        
        public virtual P<bool> BlockHardwareButtonsProperty
        {
            get
            {
                return _BlockHardwareButtonsProperty;
            }
            set
            {
                _BlockHardwareButtonsProperty = value;
            }
        }
        
        public virtual P<bool> BlockTransitionsProperty
        {
            get
            {
                return _BlockTransitionsProperty;
            }
            set
            {
                _BlockTransitionsProperty = value;
            }
        }
        
        /// <summary>
        /// Reads and writes go through the holder's Value, so using this before Bind dereferences a
        /// null field and throws NullReferenceException.
        /// </summary>
        public virtual bool MenuActive
        {
            get
            {
                return MenuActiveProperty.Value;
            }
            set
            {
                MenuActiveProperty.Value = value;
            }
        }
        
        public virtual SubMenuViewModel MenuFocus
        {
            get
            {
                return MenuFocusProperty.Value;
            }
            set
            {
                MenuFocusProperty.Value = value;
            }
        }
        
        public virtual bool TransitionInProgress
        {
            get
            {
                return TransitionInProgressProperty.Value;
            }
            set
            {
                TransitionInProgressProperty.Value = value;
            }
        }
        
        /// <summary>
        /// CurrentScene is never passed to the stream in Read or Write, so a deserialized view
        /// model keeps whatever scene value it already had.
        /// </summary>
        public virtual string CurrentScene
        {
            get
            {
                return CurrentSceneProperty.Value;
            }
            set
            {
                CurrentSceneProperty.Value = value;
            }
        }
        
        public virtual bool BlockHardwareButtons
        {
            get
            {
                return BlockHardwareButtonsProperty.Value;
            }
            set
            {
                BlockHardwareButtonsProperty.Value = value;
            }
        }
        
        public virtual bool BlockTransitions
        {
            get
            {
                return BlockTransitionsProperty.Value;
            }
            set
            {
                BlockTransitionsProperty.Value = value;
            }
        }
        
        /// <summary>
        /// The collection setters replace the collection object, and Read later clears and refills
        /// whichever object is current rather than creating a new one.
        /// </summary>
        public virtual ModelCollection<SubMenuViewModel> Menus
        {
            get
            {
                return _Menus;
            }
            set
            {
                _Menus = value;
            }
        }
        
        public virtual ModelCollection<SubMenuViewModel> MenuStack
        {
            get
            {
                return _MenuStack;
            }
            set
            {
                _MenuStack = value;
            }
        }
        
        public virtual ModelCollection<SharedElementViewModel> SharedElements
        {
            get
            {
                return _SharedElements;
            }
            set
            {
                _SharedElements = value;
            }
        }
        
        /// <summary>
        /// Bind assigns the signals through these virtual setters, but it writes the holders and
        /// collections to their backing fields directly, so only an override of a signal setter
        /// sees the assignment made in Bind.
        /// </summary>
        public virtual Signal<TransitionSimulCommand> TransitionSimul
        {
            get
            {
                return _TransitionSimul;
            }
            set
            {
                _TransitionSimul = value;
            }
        }
        
        public virtual Signal<CloseCurrentMenuCommand> CloseCurrentMenu
        {
            get
            {
                return _CloseCurrentMenu;
            }
            set
            {
                _CloseCurrentMenu = value;
            }
        }
        
        public virtual Signal<TransitionAddCommand> TransitionAdd
        {
            get
            {
                return _TransitionAdd;
            }
            set
            {
                _TransitionAdd = value;
            }
        }
        
        public virtual Signal<DisableMenuCommand> DisableMenu
        {
            get
            {
                return _DisableMenu;
            }
            set
            {
                _DisableMenu = value;
            }
        }
        
        public virtual Signal<AddMenuStackCommand> AddMenuStack
        {
            get
            {
                return _AddMenuStack;
            }
            set
            {
                _AddMenuStack = value;
            }
        }
        
        public virtual Signal<TransitionPopupCommand> TransitionPopup
        {
            get
            {
                return _TransitionPopup;
            }
            set
            {
                _TransitionPopup = value;
            }
        }
        
        /// <summary>
        /// Creates every signal, holder and collection afresh, so calling it again replaces them,
        /// and anything bound to or stored in the earlier objects is no longer reachable through
        /// these properties.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            TransitionSimul = new Signal<TransitionSimulCommand>(this);
            CloseCurrentMenu = new Signal<CloseCurrentMenuCommand>(this);
            TransitionAdd = new Signal<TransitionAddCommand>(this);
            DisableMenu = new Signal<DisableMenuCommand>(this);
            AddMenuStack = new Signal<AddMenuStackCommand>(this);
            TransitionPopup = new Signal<TransitionPopupCommand>(this);
            _MenuActiveProperty = new P<bool>(this, "MenuActive");
            _MenuFocusProperty = new P<SubMenuViewModel>(this, "MenuFocus");
            _TransitionInProgressProperty = new P<bool>(this, "TransitionInProgress");
            _CurrentSceneProperty = new P<string>(this, "CurrentScene");
            _BlockHardwareButtonsProperty = new P<bool>(this, "BlockHardwareButtons");
            _BlockTransitionsProperty = new P<bool>(this, "BlockTransitions");
            // Read replaces the contents of these collections only when the stream is deep, and a
            // shallow Read leaves them untouched.
            _Menus = new ModelCollection<SubMenuViewModel>(this, "Menus");
            _MenuStack = new ModelCollection<SubMenuViewModel>(this, "MenuStack");
            _SharedElements = new ModelCollection<SharedElementViewModel>(this, "SharedElements");
        }
        
        /// <summary>
        /// Wraps the string in a new command whose Argument carries it and pushes that through
        /// TransitionSimul; TransitionAdd and TransitionPopup below follow the same pattern with
        /// their own command types.
        /// </summary>
        public virtual void ExecuteTransitionSimul(string argument)
        {
            this.TransitionSimul.OnNext(new TransitionSimulCommand {
                        Argument = argument});
        }
        
        /// <summary>
        /// The close command takes no argument, so a fresh, empty command object is sent on each
        /// call.
        /// </summary>
        public virtual void ExecuteCloseCurrentMenu()
        {
            this.CloseCurrentMenu.OnNext(new CloseCurrentMenuCommand());
        }
        
        public virtual void ExecuteTransitionAdd(string argument)
        {
            this.TransitionAdd.OnNext(new TransitionAddCommand {
                        Argument = argument});
        }
        
        /// <summary>
        /// Uses the same wrapping as the string commands, but the argument is a MenuDisableType
        /// value.
        /// </summary>
        public virtual void ExecuteDisableMenu(MenuDisableType argument)
        {
            this.DisableMenu.OnNext(new DisableMenuCommand {
                        Argument = argument});
        }
        
        public virtual void ExecuteTransitionPopup(string argument)
        {
            this.TransitionPopup.OnNext(new TransitionPopupCommand {
                        Argument = argument});
        }
        
        /// <summary>
        /// Unlike the other Execute methods, this one takes a command that is already built and
        /// forwards that same instance, so the caller fills in its fields and keeps a reference to
        /// what the signal receives.
        /// </summary>
        public virtual void Execute(AddMenuStackCommand argument)
        {
            this.AddMenuStack.OnNext(argument);
        }
        
        /// <summary>
        /// Reads the members under the same keys Write uses and assigns them through the plain
        /// properties, so the holders' Value setters run.
        /// </summary>
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // The four booleans are read on every stream, deep or not, so even a shallow stream
            // must contain them.
            this.MenuActive = stream.DeserializeBool("MenuActive");
            // MenuFocus is restored only from a deep stream; otherwise the current focus is left
            // as it was.
            if ((stream.DeepSerialize == true))
            {
                this.MenuFocus = stream.DeserializeObject<SubMenuViewModel>("MenuFocus");
            }
            this.TransitionInProgress = stream.DeserializeBool("TransitionInProgress");
            this.BlockHardwareButtons = stream.DeserializeBool("BlockHardwareButtons");
            this.BlockTransitions = stream.DeserializeBool("BlockTransitions");
            if ((stream.DeepSerialize == true))
            {
                // Clearing before AddRange makes the stream's array replace the collection's
                // contents: a Menus holding three items that reads an array of two ends up with
                // just those two.
                this.Menus.Clear();
                this.Menus.AddRange(stream.DeserializeObjectArray<SubMenuViewModel>("Menus"));
            }
            if ((stream.DeepSerialize == true))
            {
                this.MenuStack.Clear();
                this.MenuStack.AddRange(stream.DeserializeObjectArray<SubMenuViewModel>("MenuStack"));
            }
            if ((stream.DeepSerialize == true))
            {
                this.SharedElements.Clear();
                this.SharedElements.AddRange(stream.DeserializeObjectArray<SharedElementViewModel>("SharedElements"));
            }
        }
        
        /// <summary>
        /// Each key written here is the same string Read passes for that member.
        /// </summary>
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("MenuActive", this.MenuActive);
            if ((stream.DeepSerialize == true))
            {
                stream.SerializeObject("MenuFocus", this.MenuFocus);
            }
            stream.SerializeBool("TransitionInProgress", this.TransitionInProgress);
            stream.SerializeBool("BlockHardwareButtons", this.BlockHardwareButtons);
            stream.SerializeBool("BlockTransitions", this.BlockTransitions);
            // Collections are written as arrays of view models and, like MenuFocus, only when
            // DeepSerialize is true, so a shallow stream carries no menu lists.
            if ((stream.DeepSerialize == true))
            {
                stream.SerializeArray("Menus", this.Menus);
            }
            if ((stream.DeepSerialize == true))
            {
                stream.SerializeArray("MenuStack", this.MenuStack);
            }
            if ((stream.DeepSerialize == true))
            {
                stream.SerializeArray("SharedElements", this.SharedElements);
            }
        }
        
        /// <summary>
        /// Appends this class's six commands after the base class's, each under the name of its
        /// signal, and reads the signal properties, so it produces null entries if called before
        /// Bind.
        /// </summary>
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("TransitionSimul", TransitionSimul) {ParameterType = typeof(string)});
            // CloseCurrentMenu takes no argument, which is recorded as typeof(void).
            list.Add(new ViewModelCommandInfo("CloseCurrentMenu", CloseCurrentMenu) {ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("TransitionAdd", TransitionAdd) {ParameterType = typeof(string)});
            list.Add(new ViewModelCommandInfo("DisableMenu", DisableMenu) {ParameterType = typeof(MenuDisableType)});
            // AddMenuStack lists the command class itself as its parameter type, matching
            // Execute(AddMenuStackCommand), whereas the other commands list the type of their
            // Argument.
            list.Add(new ViewModelCommandInfo("AddMenuStack", AddMenuStack) {ParameterType = typeof(AddMenuStackCommand)});
            list.Add(new ViewModelCommandInfo("TransitionPopup", TransitionPopup) {ParameterType = typeof(string)});
        }
        
        /// <summary>
        /// Lists the holders and collections by their backing fields, so these entries are also
        /// null if this runs before Bind.
        /// </summary>
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_MenuActiveProperty, false, false, false, false));
            // The first flag is true exactly for MenuFocus and the three collections, the members
            // that Read and Write gate on DeepSerialize, and the second flag is true only for the
            // collections.
            list.Add(new ViewModelPropertyInfo(_MenuFocusProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(_TransitionInProgressProperty, false, false, false, false));
            // CurrentScene is listed like the other holders even though Read and Write skip it.
            list.Add(new ViewModelPropertyInfo(_CurrentSceneProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_BlockHardwareButtonsProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_BlockTransitionsProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_Menus, true, true, false, false));
            list.Add(new ViewModelPropertyInfo(_MenuStack, true, true, false, false));
            list.Add(new ViewModelPropertyInfo(_SharedElements, true, true, false, false));
        }
    }
}
