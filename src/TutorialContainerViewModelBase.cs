/*
 * Models one tutorial as an identifier, two flags, an ordered collection of section view models
 * and four lifecycle signals. Bind creates all of them, so the plain accessors work only after it
 * has run. Read and Write always handle the scalar values, but they handle the sections only when
 * the stream is deep, and then Read replaces the current list as a whole. The signals are the ones
 * the tutorial container controller wires to its start, finish, skip and cancel handlers.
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
    /// A whole tutorial: its sections, in order, and whether they are all collected (Initialized).
    /// </summary>
    public class TutorialContainerViewModelBase : ViewModel {
    
        private P<string> _TutorialIDProperty;

        private P<bool> _TriggerOnEnableProperty;

        private P<bool> _InitializedProperty;

        /// <summary>
        /// A ModelCollection rather than a P, so it is serialized as an array and listed in
        /// FillProperties with different flags.
        /// </summary>
        private ModelCollection<TutorialSectionViewModel> _Sections;

        private Signal<StartTutorialCommand> _StartTutorial;

        private Signal<FinishTutorialCommand> _FinishTutorial;

        private Signal<SkipTutorialCommand> _SkipTutorial;

        private Signal<CancelTutorialCommand> _CancelTutorial;

        public TutorialContainerViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    
        public virtual P<string> TutorialIDProperty
        {
            get { return _TutorialIDProperty; }
            set { _TutorialIDProperty = value; }
        }

        public virtual P<bool> TriggerOnEnableProperty
        {
            get { return _TriggerOnEnableProperty; }
            set { _TriggerOnEnableProperty = value; }
        }

        public virtual P<bool> InitializedProperty
        {
            get { return _InitializedProperty; }
            set { _InitializedProperty = value; }
        }

        public virtual ModelCollection<TutorialSectionViewModel> Sections
        {
            get { return _Sections; }
            set { _Sections = value; }
        }

        public virtual string TutorialID 
        {
            get { return TutorialIDProperty.Value; }
            set { TutorialIDProperty.Value = value; }
        }

        public virtual bool TriggerOnEnable 
        {
            get { return TriggerOnEnableProperty.Value; }
            set { TriggerOnEnableProperty.Value = value; }
        }

        public virtual bool Initialized 
        {
            get { return InitializedProperty.Value; }
            set { InitializedProperty.Value = value; }
        }

        public virtual Signal<StartTutorialCommand> StartTutorial
        {
            get { return _StartTutorial; }
            set { _StartTutorial = value; }
        }

        public virtual Signal<FinishTutorialCommand> FinishTutorial
        {
            get { return _FinishTutorial; }
            set { _FinishTutorial = value; }
        }

        public virtual Signal<SkipTutorialCommand> SkipTutorial
        {
            get { return _SkipTutorial; }
            set { _SkipTutorial = value; }
        }

        public virtual Signal<CancelTutorialCommand> CancelTutorial
        {
            get { return _CancelTutorial; }
            set { _CancelTutorial = value; }
        }

        public override void Bind()
        {
            base.Bind();
            // The controller's InitializeTutorialContainer sets Action on each of these four, so
            // they must exist by then.
            StartTutorial = new Signal<StartTutorialCommand>(this);
            FinishTutorial = new Signal<FinishTutorialCommand>(this);
            SkipTutorial = new Signal<SkipTutorialCommand>(this);
            CancelTutorial = new Signal<CancelTutorialCommand>(this);
            _TutorialIDProperty = new P<string>(this, "TutorialID");
            _TriggerOnEnableProperty = new P<bool>(this, "TriggerOnEnable");
            _InitializedProperty = new P<bool>(this, "Initialized");
            // Sections starts empty; within this class only Read fills it.
            _Sections = new ModelCollection<TutorialSectionViewModel>(this, "Sections");
        }
        
        public virtual void ExecuteStartTutorial()
        {
            // Fires the StartTutorial signal with a fresh command; the controller's handler finds
            // the container through the command's Sender.
            StartTutorial.OnNext(new StartTutorialCommand());
        }
        
        public virtual void ExecuteFinishTutorial()
        {
            FinishTutorial.OnNext(new FinishTutorialCommand());
        }
        
        public virtual void ExecuteSkipTutorial()
        {
            SkipTutorial.OnNext(new SkipTutorialCommand());
        }
        
        public virtual void ExecuteCancelTutorial()
        {
            CancelTutorial.OnNext(new CancelTutorialCommand());
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // Scalars are read on every call and go through the setters, so Bind must have run or
            // the property fields are null.
            TutorialID = stream.DeserializeString("TutorialID");
            TriggerOnEnable = stream.DeserializeBool("TriggerOnEnable");
            Initialized = stream.DeserializeBool("Initialized");
            // Sections move only with a deep stream; a shallow Read updates TutorialID and both
            // flags and leaves, say, five existing sections untouched.
            if (stream.DeepSerialize)
            {
                // Cleared first so the read array replaces the list instead of being appended to
                // it: three stored sections over five current ones give three, not eight.
                Sections.Clear();
                Sections.AddRange(stream.DeserializeObjectArray<TutorialSectionViewModel>("Sections"));
            }
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeString("TutorialID", TutorialID);
            stream.SerializeBool("TriggerOnEnable", TriggerOnEnable);
            stream.SerializeBool("Initialized", Initialized);
            if (stream.DeepSerialize)
            {
                // Matches the deep check in Read, so sections written only to a deep stream come
                // back only from a deep one.
                stream.SerializeArray("Sections", Sections);
            }
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("StartTutorial", StartTutorial) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("FinishTutorial", FinishTutorial) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("SkipTutorial", SkipTutorial) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("CancelTutorial", CancelTutorial) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_TutorialIDProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_TriggerOnEnableProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_InitializedProperty, false, false, false, false));
            // Sections is the one entry flagged true, true, which sets it apart from the three
            // scalar properties in how the base class treats it.
            list.Add(new ViewModelPropertyInfo(_Sections, true, true, false, false));
        }
    }
}
