/*
 * Gives a menu-request part a target menu name and a MenuTransitionType, both held in bound
 * properties that Bind creates. After the base part's data, the target is saved as a string and
 * the transition type as its int value, each under its own key. Read restores them in the same
 * order. FillProperties lists both; the transition type is the one property in these files whose
 * fourth argument is true.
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
    /// A part that asks the menu manager for a transition to MenuTarget.
    /// </summary>
    public class TutorialMenuRequestViewModelBase : TutorialPartViewModel {
    
        private P<string> _MenuTargetProperty;

        private P<MenuTransitionType> _MenuTransitionTypeProperty;

        public TutorialMenuRequestViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    
        public virtual P<string> MenuTargetProperty
        {
            get { return _MenuTargetProperty; }
            set { _MenuTargetProperty = value; }
        }

        public virtual P<MenuTransitionType> MenuTransitionTypeProperty
        {
            get { return _MenuTransitionTypeProperty; }
            set { _MenuTransitionTypeProperty = value; }
        }

        public virtual string MenuTarget 
        {
            get { return MenuTargetProperty.Value; }
            set { MenuTargetProperty.Value = value; }
        }

        /// <summary>
        /// Throws before Bind, like MenuTarget, because the backing property is null until then.
        /// </summary>
        public virtual MenuTransitionType MenuTransitionType 
        {
            get { return MenuTransitionTypeProperty.Value; }
            set { MenuTransitionTypeProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _MenuTargetProperty = new P<string>(this, "MenuTarget");
            _MenuTransitionTypeProperty = new P<MenuTransitionType>(this, "MenuTransitionType");
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            MenuTarget = stream.DeserializeString("MenuTarget");
            // Casting the stored int back does not check that it names a defined
            // MenuTransitionType member, so an out-of-range number is kept as it is.
            MenuTransitionType = (Draterex.MenuTransitionType)stream.DeserializeInt("MenuTransitionType");
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeString("MenuTarget", MenuTarget);
            // The value is stored as the enum's underlying int, so renumbering the enum's members
            // changes what older saves load as.
            stream.SerializeInt("MenuTransitionType", (int)MenuTransitionType);
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_MenuTargetProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_MenuTransitionTypeProperty, false, false, true, false));
        }
    }
}
