/*
 * Holds the observable state of one tutorial section and its commands, built on uFrame's
 * ViewModel. Bind must run before any property or command is used: it creates every P, Signal and
 * the Parts collection, and the plain properties only forward to those objects' Value. The Execute
 * methods push a new parameterless command into the matching Signal for whatever has subscribed to
 * it. Read and Write move the state through an ISerializerStream, and include Mask and Parts only
 * when the stream is deep. FillCommands and FillProperties describe the same members to the
 * framework by name.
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
    /// One section of a tutorial: its parts run in turn while it is Active; PartIndex is the
    /// running part.
    /// </summary>
    public class TutorialSectionViewModelBase : ViewModel {
    
        /// <summary>
        /// Null until Bind assigns it, as are all the fields below; the plain properties further
        /// down dereference these, so reading or setting ControlOverride and the rest before Bind
        /// throws NullReferenceException.
        /// </summary>
        private P<bool> _ControlOverrideProperty;

        private P<string> _SectionIDProperty;

        private P<TutorialBlockMaskViewModel> _MaskProperty;

        private P<bool> _ActiveProperty;

        private P<int> _PartIndexProperty;

        private P<bool> _OpenMaskOnStartProperty;

        private P<bool> _InitializedProperty;

        private P<bool> _CancelingProperty;

        private ModelCollection<TutorialPartViewModel> _Parts;

        private Signal<OpenSectionCommand> _OpenSection;

        private Signal<CloseSectionCommand> _CloseSection;

        private Signal<NextPartCommand> _NextPart;

        private Signal<SkipSectionCommand> _SkipSection;

        private Signal<CancelSectionCommand> _CancelSection;

        public TutorialSectionViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    
        /// <summary>
        /// Assigning a new P here swaps the whole observable, and anything already subscribed to
        /// the old one keeps watching it and misses later changes; Bind overwrites whatever was
        /// assigned here by writing the field directly.
        /// </summary>
        public virtual P<bool> ControlOverrideProperty
        {
            get { return _ControlOverrideProperty; }
            set { _ControlOverrideProperty = value; }
        }

        public virtual P<string> SectionIDProperty
        {
            get { return _SectionIDProperty; }
            set { _SectionIDProperty = value; }
        }

        public virtual P<TutorialBlockMaskViewModel> MaskProperty
        {
            get { return _MaskProperty; }
            set { _MaskProperty = value; }
        }

        public virtual P<bool> ActiveProperty
        {
            get { return _ActiveProperty; }
            set { _ActiveProperty = value; }
        }

        public virtual P<int> PartIndexProperty
        {
            get { return _PartIndexProperty; }
            set { _PartIndexProperty = value; }
        }

        public virtual P<bool> OpenMaskOnStartProperty
        {
            get { return _OpenMaskOnStartProperty; }
            set { _OpenMaskOnStartProperty = value; }
        }

        public virtual P<bool> InitializedProperty
        {
            get { return _InitializedProperty; }
            set { _InitializedProperty = value; }
        }

        public virtual P<bool> CancelingProperty
        {
            get { return _CancelingProperty; }
            set { _CancelingProperty = value; }
        }

        /// <summary>
        /// Starts empty after Bind; only a deep Read refills it.
        /// </summary>
        public virtual ModelCollection<TutorialPartViewModel> Parts
        {
            get { return _Parts; }
            set { _Parts = value; }
        }

        /// <summary>
        /// Forwards to ControlOverrideProperty.Value, so a set goes through the observable and
        /// reaches whatever is bound to it; every plain property below follows the same pattern.
        /// </summary>
        public virtual bool ControlOverride 
        {
            get { return ControlOverrideProperty.Value; }
            set { ControlOverrideProperty.Value = value; }
        }

        public virtual string SectionID 
        {
            get { return SectionIDProperty.Value; }
            set { SectionIDProperty.Value = value; }
        }

        public virtual TutorialBlockMaskViewModel Mask 
        {
            get { return MaskProperty.Value; }
            set { MaskProperty.Value = value; }
        }

        public virtual bool Active 
        {
            get { return ActiveProperty.Value; }
            set { ActiveProperty.Value = value; }
        }

        /// <summary>
        /// Nothing here checks this value against Parts.Count, and Read restores it as stored, so
        /// code that indexes Parts with it must check the range itself.
        /// </summary>
        public virtual int PartIndex 
        {
            get { return PartIndexProperty.Value; }
            set { PartIndexProperty.Value = value; }
        }

        public virtual bool OpenMaskOnStart 
        {
            get { return OpenMaskOnStartProperty.Value; }
            set { OpenMaskOnStartProperty.Value = value; }
        }

        public virtual bool Initialized 
        {
            get { return InitializedProperty.Value; }
            set { InitializedProperty.Value = value; }
        }

        public virtual bool Canceling 
        {
            get { return CancelingProperty.Value; }
            set { CancelingProperty.Value = value; }
        }

        public virtual Signal<OpenSectionCommand> OpenSection
        {
            get { return _OpenSection; }
            set { _OpenSection = value; }
        }

        public virtual Signal<CloseSectionCommand> CloseSection
        {
            get { return _CloseSection; }
            set { _CloseSection = value; }
        }

        public virtual Signal<NextPartCommand> NextPart
        {
            get { return _NextPart; }
            set { _NextPart = value; }
        }

        public virtual Signal<SkipSectionCommand> SkipSection
        {
            get { return _SkipSection; }
            set { _SkipSection = value; }
        }

        public virtual Signal<CancelSectionCommand> CancelSection
        {
            get { return _CancelSection; }
            set { _CancelSection = value; }
        }

        /// <summary>
        /// Calls base.Bind first and then builds fresh signals and properties; a second call
        /// replaces every observable, dropping their values and any subscriptions made on the old
        /// ones.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            OpenSection = new Signal<OpenSectionCommand>(this);
            CloseSection = new Signal<CloseSectionCommand>(this);
            NextPart = new Signal<NextPartCommand>(this);
            SkipSection = new Signal<SkipSectionCommand>(this);
            CancelSection = new Signal<CancelSectionCommand>(this);
            // Each name given here is the plain property's name without the Property suffix, and
            // it is also the key Read and Write use.
            _ControlOverrideProperty = new P<bool>(this, "ControlOverride");
            _SectionIDProperty = new P<string>(this, "SectionID");
            _MaskProperty = new P<TutorialBlockMaskViewModel>(this, "Mask");
            _ActiveProperty = new P<bool>(this, "Active");
            _PartIndexProperty = new P<int>(this, "PartIndex");
            _OpenMaskOnStartProperty = new P<bool>(this, "OpenMaskOnStart");
            _InitializedProperty = new P<bool>(this, "Initialized");
            _CancelingProperty = new P<bool>(this, "Canceling");
            _Parts = new ModelCollection<TutorialPartViewModel>(this, "Parts");
        }
        
        /// <summary>
        /// Sends a new, empty OpenSectionCommand through OpenSection, so every subscriber of that
        /// signal runs; the other Execute methods below do the same for their own signal and
        /// command. A call made before Bind throws because the signal is still null.
        /// </summary>
        public virtual void ExecuteOpenSection()
        {
            OpenSection.OnNext(new OpenSectionCommand());
        }
        
        public virtual void ExecuteCloseSection()
        {
            CloseSection.OnNext(new CloseSectionCommand());
        }
        
        public virtual void ExecuteNextPart()
        {
            NextPart.OnNext(new NextPartCommand());
        }
        
        public virtual void ExecuteSkipSection()
        {
            SkipSection.OnNext(new SkipSectionCommand());
        }
        
        public virtual void ExecuteCancelSection()
        {
            CancelSection.OnNext(new CancelSectionCommand());
        }
        
        /// <summary>
        /// Restores the fields in the order Write saves them and under the same keys; Mask and
        /// Parts are read only when stream.DeepSerialize is true, and otherwise keep their current
        /// values.
        /// </summary>
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            ControlOverride = stream.DeserializeBool("ControlOverride");
            SectionID = stream.DeserializeString("SectionID");
            if (stream.DeepSerialize)
            {
                Mask = stream.DeserializeObject<TutorialBlockMaskViewModel>("Mask");
            }
            Active = stream.DeserializeBool("Active");
            // PartIndex is set before Parts is refilled below, so anything that reacts to its
            // change during Read still sees the old Parts.
            PartIndex = stream.DeserializeInt("PartIndex");
            OpenMaskOnStart = stream.DeserializeBool("OpenMaskOnStart");
            Initialized = stream.DeserializeBool("Initialized");
            Canceling = stream.DeserializeBool("Canceling");
            if (stream.DeepSerialize)
            {
                // Clearing first keeps a repeated Read from appending the same parts twice;
                // subscribers to Parts see the removal first and then the additions.
                Parts.Clear();
                Parts.AddRange(stream.DeserializeObjectArray<TutorialPartViewModel>("Parts"));
            }
        }

        /// <summary>
        /// Mirrors Read: a new field must go into both methods with the same key, and a deep-only
        /// one under the same DeepSerialize test, or a shallow load will look for data that was
        /// never written.
        /// </summary>
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("ControlOverride", ControlOverride);
            stream.SerializeString("SectionID", SectionID);
            if (stream.DeepSerialize)
            {
                stream.SerializeObject("Mask", Mask);
            }
            stream.SerializeBool("Active", Active);
            stream.SerializeInt("PartIndex", PartIndex);
            stream.SerializeBool("OpenMaskOnStart", OpenMaskOnStart);
            stream.SerializeBool("Initialized", Initialized);
            stream.SerializeBool("Canceling", Canceling);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray("Parts", Parts);
            }
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            // ParameterType typeof(void) marks each command as taking no argument, which matches
            // the empty command objects the Execute methods send.
            list.Add(new ViewModelCommandInfo("OpenSection", OpenSection) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("CloseSection", CloseSection) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("NextPart", NextPart) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("SkipSection", SkipSection) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("CancelSection", CancelSection) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // The second flag marks a property that holds view models and the third marks a
            // collection; only Mask and Parts set them, and Parts sets both.
            list.Add(new ViewModelPropertyInfo(_ControlOverrideProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_SectionIDProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_MaskProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(_ActiveProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_PartIndexProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_OpenMaskOnStartProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_InitializedProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_CancelingProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_Parts, true, true, false, false));
        }
    }
}
