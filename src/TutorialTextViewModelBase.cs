/*
 * Adds a Text string and a CloseTextOnDisable flag to a tutorial part. Each override calls its
 * base first, so the part's own properties are created, saved, loaded and listed before these two,
 * and Write and Read keep the same keys and order.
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
    /// A part that shows a text.
    /// </summary>
    public class TutorialTextViewModelBase : TutorialPartViewModel {
    
        /// <summary>
        /// Null until Bind runs, like the Text field, so the plain CloseTextOnDisable and Text
        /// properties throw NullReferenceException before that.
        /// </summary>
        private P<bool> _CloseTextOnDisableProperty;

        private P<string> _TextProperty;

        public TutorialTextViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    
        public virtual P<bool> CloseTextOnDisableProperty
        {
            get { return _CloseTextOnDisableProperty; }
            set { _CloseTextOnDisableProperty = value; }
        }

        public virtual P<string> TextProperty
        {
            get { return _TextProperty; }
            set { _TextProperty = value; }
        }

        public virtual bool CloseTextOnDisable 
        {
            get { return CloseTextOnDisableProperty.Value; }
            set { CloseTextOnDisableProperty.Value = value; }
        }

        public virtual string Text 
        {
            get { return TextProperty.Value; }
            set { TextProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _CloseTextOnDisableProperty = new P<bool>(this, "CloseTextOnDisable");
            _TextProperty = new P<string>(this, "Text");
        }
        
        /// <summary>
        /// Both fields are read on every stream, deep or not, after the part fields that base.Read
        /// restores.
        /// </summary>
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            CloseTextOnDisable = stream.DeserializeBool("CloseTextOnDisable");
            Text = stream.DeserializeString("Text");
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("CloseTextOnDisable", CloseTextOnDisable);
            stream.SerializeString("Text", Text);
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            // Adds no command, so the list holds only those the part base supplies.
            base.FillCommands(list);
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // Both are plain values, so every flag after the property is false.
            list.Add(new ViewModelPropertyInfo(_CloseTextOnDisableProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_TextProperty, false, false, false, false));
        }
    }
}
