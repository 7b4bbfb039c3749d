/*
 * Holds an optional mask view model for a button-press goal in a bound property and lists it for
 * the framework. The mask is carried through serialization only when the stream is
 * deep-serializing. Bind must run before Mask is read or set, because MaskProperty stays null
 * until then and both accessors go through it.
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
    /// A goal reached when its button is pressed; it may name the block mask around the button.
    /// </summary>
    public class TutorialGoalButtonPressViewModelBase : TutorialGoalViewModel {
    
        private P<TutorialBlockMaskViewModel> _MaskProperty;

        public TutorialGoalButtonPressViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    
        public virtual P<TutorialBlockMaskViewModel> MaskProperty
        {
            get { return _MaskProperty; }
            set { _MaskProperty = value; }
        }

        public virtual TutorialBlockMaskViewModel Mask 
        {
            get { return MaskProperty.Value; }
            set { MaskProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _MaskProperty = new P<TutorialBlockMaskViewModel>(this, "Mask");
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // On a shallow read, Mask is left as it was rather than cleared, so the goal keeps
            // whatever mask it already had.
            if (stream.DeepSerialize)
            {
                Mask = stream.DeserializeObject<TutorialBlockMaskViewModel>("Mask");
            }
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            if (stream.DeepSerialize)
            {
                stream.SerializeObject("Mask", Mask);
            }
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // The second argument is true here, where the property's value is itself a view model.
            // The string, bool and enum properties in the sibling files pass false.
            list.Add(new ViewModelPropertyInfo(_MaskProperty, true, false, false, false));
        }
    }
}
