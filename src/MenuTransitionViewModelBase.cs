/*
 * Base view model of a transition button. It holds three observable properties (the target menu,
 * the transition type and the target scene) plus two command signals, all created in Bind. Until
 * Bind runs, every backing field is null and the plain accessors throw NullReferenceException.
 * Read and Write move the three values through a serializer stream by name, with the enum stored
 * as an int. FillCommands and FillProperties list these members for the framework.
 */
using System.Collections.Generic;
using uFrame.MVVM;
using UniRx;
using uFrame.Kernel;
namespace Draterex
{
    /// <summary>
    /// A transition button: the menu it goes to and how, or the scene it goes to.
    /// </summary>
    public class MenuTransitionViewModelBase : ViewModel
    {
        /// <summary>
        /// Assigned in Bind; the virtual setters can replace them later.
        /// </summary>
        private P<string> _TargetMenuProperty;
        private P<MenuTransitionType> _TransitionTypeProperty;
        private P<string> _TargetSceneProperty;
        private Signal<ActivateTransitionCommand> _ActivateTransition;
        private Signal<ActivateSceneTransitionCommand> _ActivateSceneTransition;
        
        public MenuTransitionViewModelBase(IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
        
        public virtual P<string> TargetMenuProperty
        {
            get
            {
                return _TargetMenuProperty;
            }
            set
            {
                _TargetMenuProperty = value;
            }
        }
        
        public virtual P<MenuTransitionType> TransitionTypeProperty
        {
            get
            {
                return _TransitionTypeProperty;
            }
            set
            {
                _TransitionTypeProperty = value;
            }
        }
        
        public virtual P<string> TargetSceneProperty
        {
            get
            {
                return _TargetSceneProperty;
            }
            set
            {
                _TargetSceneProperty = value;
            }
        }
        
        public virtual string TargetMenu
        {
            get
            {
                // Goes through the virtual TargetMenuProperty accessor, so an override changes
                // what this returns, while Bind and FillProperties still use the backing field.
                return TargetMenuProperty.Value;
            }
            set
            {
                TargetMenuProperty.Value = value;
            }
        }
        
        public virtual MenuTransitionType TransitionType
        {
            get
            {
                return TransitionTypeProperty.Value;
            }
            set
            {
                TransitionTypeProperty.Value = value;
            }
        }
        
        public virtual string TargetScene
        {
            get
            {
                return TargetSceneProperty.Value;
            }
            set
            {
                TargetSceneProperty.Value = value;
            }
        }
        
        public virtual Signal<ActivateTransitionCommand> ActivateTransition
        {
            get
            {
                return _ActivateTransition;
            }
            set
            {
                _ActivateTransition = value;
            }
        }
        
        public virtual Signal<ActivateSceneTransitionCommand> ActivateSceneTransition
        {
            get
            {
                return _ActivateSceneTransition;
            }
            set
            {
                _ActivateSceneTransition = value;
            }
        }
        
        public override void Bind()
        {
            base.Bind();
            // Signals are assigned through their virtual setters, while the properties are written
            // straight to their fields.
            ActivateTransition = new Signal<ActivateTransitionCommand>(this);
            ActivateSceneTransition = new Signal<ActivateSceneTransitionCommand>(this);
            _TargetMenuProperty = new P<string>(this, "TargetMenu");
            _TransitionTypeProperty = new P<MenuTransitionType>(this, "TransitionType");
            _TargetSceneProperty = new P<string>(this, "TargetScene");
        }
        
        public virtual void ExecuteActivateTransition()
        {
            // The command is built without a Sender, unlike the view's ExecuteActivateTransition,
            // which sets one.
            this.ActivateTransition.OnNext(new ActivateTransitionCommand());
        }
        
        public virtual void ExecuteActivateSceneTransition()
        {
            this.ActivateSceneTransition.OnNext(new ActivateSceneTransitionCommand());
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // Keys and order match Write; the setters need the properties Bind created.
            this.TargetMenu = stream.DeserializeString("TargetMenu");
            // The stored int is cast back without a range check, so for example 7 becomes
            // (MenuTransitionType)7 even if no member has that value.
            this.TransitionType = (MenuTransitionType)stream.DeserializeInt("TransitionType");
            this.TargetScene = stream.DeserializeString("TargetScene");
        }
        
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeString("TargetMenu", this.TargetMenu);
            // Written as its underlying int, which Read casts back.
            stream.SerializeInt("TransitionType", (int)this.TransitionType);
            stream.SerializeString("TargetScene", this.TargetScene);
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            // typeof(void) marks both commands as taking no parameter.
            list.Add(new ViewModelCommandInfo("ActivateTransition", ActivateTransition) {ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("ActivateSceneTransition", ActivateSceneTransition) {ParameterType = typeof(void)});
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_TargetMenuProperty, false, false, false, false));
            // The fourth flag is true only for the enum-typed property, as with Progression in
            // ProgressiveStatViewModelBase.
            list.Add(new ViewModelPropertyInfo(_TransitionTypeProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(_TargetSceneProperty, false, false, false, false));
        }
    }
}
