/*
 * Adds two flags to a tutorial part, BlockHardwareButtons and BlockMenuTransitions, each held in a
 * bound bool property. Bind creates both properties and FillProperties lists them. Read and Write
 * carry both flags under their own names after the base part's data, so a saved part restores
 * them. Both properties are null until Bind has run.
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
    /// A part that sets the menu manager's blocks.
    /// </summary>
    public class TutorialMenuBlockViewModelBase : TutorialPartViewModel {
    
        private P<bool> _BlockHardwareButtonsProperty;

        private P<bool> _BlockMenuTransitionsProperty;

        public TutorialMenuBlockViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    
        public virtual P<bool> BlockHardwareButtonsProperty
        {
            get { return _BlockHardwareButtonsProperty; }
            set { _BlockHardwareButtonsProperty = value; }
        }

        public virtual P<bool> BlockMenuTransitionsProperty
        {
            get { return _BlockMenuTransitionsProperty; }
            set { _BlockMenuTransitionsProperty = value; }
        }

        /// <summary>
        /// Reading or setting either flag before Bind throws, because the backing property is still
        /// null.
        /// </summary>
        public virtual bool BlockHardwareButtons 
        {
            get { return BlockHardwareButtonsProperty.Value; }
            set { BlockHardwareButtonsProperty.Value = value; }
        }

        public virtual bool BlockMenuTransitions 
        {
            get { return BlockMenuTransitionsProperty.Value; }
            set { BlockMenuTransitionsProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _BlockHardwareButtonsProperty = new P<bool>(this, "BlockHardwareButtons");
            _BlockMenuTransitionsProperty = new P<bool>(this, "BlockMenuTransitions");
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // Read takes the keys in the same order Write stores them: the base data, then
            // hardware buttons, then menu transitions.
            BlockHardwareButtons = stream.DeserializeBool("BlockHardwareButtons");
            BlockMenuTransitions = stream.DeserializeBool("BlockMenuTransitions");
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            // Both flags are written unconditionally, even when false, so every saved part holds
            // both keys.
            stream.SerializeBool("BlockHardwareButtons", BlockHardwareButtons);
            stream.SerializeBool("BlockMenuTransitions", BlockMenuTransitions);
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // Listing both properties lets the framework see the flags alongside the base part's
            // properties.
            list.Add(new ViewModelPropertyInfo(_BlockHardwareButtonsProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_BlockMenuTransitionsProperty, false, false, false, false));
        }
    }
}
