/*
 * Gives a menu-focus goal one string property, Focus, which Bind creates, FillProperties lists and
 * serialization saves and loads under the key "Focus". Unlike the button-press mask, Focus is read
 * and written on every pass, whether deep or not.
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
    /// A goal reached when the menu named by Focus comes into focus.
    /// </summary>
    public class TutorialGoalMenuFocusViewModelBase : TutorialGoalViewModel {
    
        /// <summary>
        /// Null until Bind runs, so Focus throws if used earlier.
        /// </summary>
        private P<string> _FocusProperty;

        public TutorialGoalMenuFocusViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    
        public virtual P<string> FocusProperty
        {
            get { return _FocusProperty; }
            set { _FocusProperty = value; }
        }

        public virtual string Focus 
        {
            get { return FocusProperty.Value; }
            set { FocusProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _FocusProperty = new P<string>(this, "Focus");
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            // The base fields are read before Focus, matching the order in which Write stores
            // them.
            Focus = stream.DeserializeString("Focus");
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeString("Focus", Focus);
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_FocusProperty, false, false, false, false));
        }
    }
}
