/*
 * Extends the menu-transition view model with one reactive boolean, Available, and wires it into
 * the framework's binding, serialization and designer-property lists. Bind must run before the
 * value is touched, because the property object exists only after Bind. Read and Write then move
 * the value under the key "Available".
 */
using System.Collections.Generic;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
namespace Draterex
{
    public class BackButtonViewModelBase : MenuTransitionViewModel {
        
        private P<bool> _AvailableProperty;
        
        public BackButtonViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual  P<bool> AvailableProperty {
            get {
                return _AvailableProperty;
            }
            set {
                _AvailableProperty = value;
            }
        }
        
        /// <summary>
        /// Reads and writes go through AvailableProperty, so a change made here reaches anything
        /// bound to that property. Before Bind that object is null and both accessors throw.
        /// </summary>
        public virtual bool Available {
            get {
                return AvailableProperty.Value;
            }
            set {
                AvailableProperty.Value = value;
            }
        }
        
        public override void Bind() {
            base.Bind();
            // Created after base.Bind so the inherited members exist first. The name given here is
            // the same string that Read and Write use as the stream key.
            _AvailableProperty = new P<bool>(this, "Available");
        }
        
        /// <summary>
        /// Base state is read first, in the same order Write stores it.
        /// </summary>
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            Available = stream.DeserializeBool("Available");
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            stream.SerializeBool("Available", Available);
        }
        
        /// <summary>
        /// This method allows you to modify the ViewModel's available commands.  This is primarely used in view designers for determining what can be bound.
        /// </summary>
        /// <param name="list">The command list.</param>
        protected override void FillCommands(System.Collections.Generic.List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            // Registered with all four flags false, the pattern these view models use for plain
            // single values.
            list.Add(new ViewModelPropertyInfo(_AvailableProperty, false, false, false, false));
        }
    }
}
