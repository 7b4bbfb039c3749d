/*
 * Actor view model holding a collection of stat view models. The collection is created in Bind, so
 * Stats is null before binding, and stats are read and written only when the stream is in deep
 * mode.
 */
using UnityEngine;
using System.Collections.Generic;
using uFrame.Kernel;
using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex {
    public class ProgressiveActorViewModelBase : uFrame.MVVM.ViewModel {
        private uFrame.MVVM.ModelCollection<ProgressiveStatViewModel> _Stats;

        public ProgressiveActorViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual uFrame.MVVM.ModelCollection<ProgressiveStatViewModel> Stats {
            get {
                return _Stats;
            }
            set {
                _Stats = value;
            }
        }
        public override void Bind() {
            base.Bind();
            // Bind replaces any collection assigned earlier through the setter.
            this._Stats = new ModelCollection<ProgressiveStatViewModel>(this, "Stats");
        }
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            if ((stream.DeepSerialize  == true)) {
                // Clearing first makes a deep read replace the stats instead of appending to them.
                this.Stats.Clear();
                this.Stats.AddRange(stream.DeserializeObjectArray<ProgressiveStatViewModel>("Stats"));
            }
        }
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            // Shallow writes leave the stats out, and a shallow read leaves the existing
            // collection as it is.
            if ((stream.DeepSerialize  == true)) {
                stream.SerializeArray("Stats", this.Stats);
            }
        }
        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModelCommandInfo> list) {
            base.FillCommands(list);
        }
        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._Stats, true, true, false, false));
        }
    }
}
