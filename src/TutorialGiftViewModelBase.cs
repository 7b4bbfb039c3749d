/*
 * Adds three gift values to a tutorial part: a target string, a gift string and an integer amount.
 * Bind lets the part base create its own properties first and then creates these three. Read and
 * Write likewise run the base first and then handle the gift values under their own keys, so a
 * stream holds the part's data followed by the gift's. No commands are added beyond those of the
 * part.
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
    /// A part that gives GiftValue of the resource Gift to the owner GiftTarget.
    /// </summary>
    public class TutorialGiftViewModelBase : TutorialPartViewModel {
    
        private P<string> _GiftTargetProperty;

        private P<string> _GiftProperty;

        /// <summary>
        /// An int, so amounts are whole numbers; nothing here bounds it, so zero or negative values
        /// pass through unchanged.
        /// </summary>
        private P<int> _GiftValueProperty;

        public TutorialGiftViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    
        public virtual P<string> GiftTargetProperty
        {
            get { return _GiftTargetProperty; }
            set { _GiftTargetProperty = value; }
        }

        public virtual P<string> GiftProperty
        {
            get { return _GiftProperty; }
            set { _GiftProperty = value; }
        }

        public virtual P<int> GiftValueProperty
        {
            get { return _GiftValueProperty; }
            set { _GiftValueProperty = value; }
        }

        public virtual string GiftTarget 
        {
            get { return GiftTargetProperty.Value; }
            set { GiftTargetProperty.Value = value; }
        }

        public virtual string Gift 
        {
            get { return GiftProperty.Value; }
            set { GiftProperty.Value = value; }
        }

        public virtual int GiftValue 
        {
            get { return GiftValueProperty.Value; }
            set { GiftValueProperty.Value = value; }
        }

        public override void Bind()
        {
            // Base first, so the part's properties exist before these three; GiftTarget, Gift and
            // GiftValue throw NullReferenceException until this has run.
            base.Bind();
            _GiftTargetProperty = new P<string>(this, "GiftTarget");
            _GiftProperty = new P<string>(this, "Gift");
            _GiftValueProperty = new P<int>(this, "GiftValue");
        }
        
        public override void Read(ISerializerStream stream)
        {
            // base.Read must stay first to mirror Write, which writes the part's values before
            // these.
            base.Read(stream);
            GiftTarget = stream.DeserializeString("GiftTarget");
            Gift = stream.DeserializeString("Gift");
            GiftValue = stream.DeserializeInt("GiftValue");
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeString("GiftTarget", GiftTarget);
            stream.SerializeString("Gift", Gift);
            stream.SerializeInt("GiftValue", GiftValue);
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            // Only the part's commands; this type declares none of its own.
            base.FillCommands(list);
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // Appended after the base entries, so the gift values follow the part's in the list.
            list.Add(new ViewModelPropertyInfo(_GiftTargetProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_GiftProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_GiftValueProperty, false, false, false, false));
        }
    }
}
