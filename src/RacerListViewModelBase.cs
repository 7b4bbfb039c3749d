/*
 * Keeps the list of racer view models and four parameterless commands (start, cleanup, reset and
 * stop), each published as an empty command object through its own signal. Bind must run first,
 * since it creates the four signals and the collection. The racer list is saved and restored only
 * under deep serialization. In that case a load replaces the list's contents rather than merging
 * into them.
 */
using System.Collections.Generic;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
namespace Draterex
{
    public class RacerListViewModelBase : ViewModel {
        
        /// <summary>
        /// Null until Bind creates it; Read clears and refills it, so it depends on Bind having
        /// run.
        /// </summary>
        private ModelCollection<RacerViewModel> _RacerList;
        
        private Signal<RacerListStartCommand> _RacerListStart;
        
        private Signal<RacerListCleanupCommand> _RacerListCleanup;
        
        private Signal<RacerListResetCommand> _RacerListReset;
        
        private Signal<RacerListStopCommand> _RacerListStop;
        
        public RacerListViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual ModelCollection<RacerViewModel> RacerList {
            get {
                return _RacerList;
            }
            set {
                _RacerList = value;
            }
        }
        
        public virtual  Signal<RacerListStartCommand> RacerListStart {
            get {
                return _RacerListStart;
            }
            set {
                _RacerListStart = value;
            }
        }
        
        public virtual  Signal<RacerListCleanupCommand> RacerListCleanup {
            get {
                return _RacerListCleanup;
            }
            set {
                _RacerListCleanup = value;
            }
        }
        
        public virtual  Signal<RacerListResetCommand> RacerListReset {
            get {
                return _RacerListReset;
            }
            set {
                _RacerListReset = value;
            }
        }
        
        public virtual  Signal<RacerListStopCommand> RacerListStop {
            get {
                return _RacerListStop;
            }
            set {
                _RacerListStop = value;
            }
        }
        
        public override void Bind() {
            base.Bind();
            // All four signals are assigned through their virtual setters before the collection
            // field is set directly.
            RacerListStart = new Signal<RacerListStartCommand>(this);
            RacerListCleanup = new Signal<RacerListCleanupCommand>(this);
            RacerListReset = new Signal<RacerListResetCommand>(this);
            RacerListStop = new Signal<RacerListStopCommand>(this);
            _RacerList = new ModelCollection<RacerViewModel>(this, "RacerList");
        }
        
        /// <summary>
        /// Each Execute method sends one new command of its own type. The view model imposes no
        /// order among the four, so a call sequence such as stop then start reaches subscribers
        /// exactly as called.
        /// </summary>
        public virtual void ExecuteRacerListStart() {
            RacerListStart.OnNext(new RacerListStartCommand());
        }
        
        public virtual void ExecuteRacerListCleanup() {
            RacerListCleanup.OnNext(new RacerListCleanupCommand());
        }
        
        public virtual void ExecuteRacerListReset() {
            RacerListReset.OnNext(new RacerListResetCommand());
        }
        
        public virtual void ExecuteRacerListStop() {
            RacerListStop.OnNext(new RacerListStopCommand());
        }
        
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            if (stream.DeepSerialize) {
                // Clearing first means a stream holding two racers leaves exactly two in the list,
                // whatever was there before.
                RacerList.Clear();
                RacerList.AddRange(stream.DeserializeObjectArray<RacerViewModel>("RacerList", null));
            }
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            if (stream.DeepSerialize) {
                // Written only under deep serialization, matching the guard in Read so the two
                // stay symmetric.
                stream.SerializeArray<RacerViewModel>("RacerList", RacerList);
            }
        }
        
        /// <summary>
        /// This method allows you to modify the ViewModel's available commands.  This is primarely used in view designers for determining what can be bound.
        /// </summary>
        /// <param name="list">The command list.</param>
        protected override void FillCommands(System.Collections.Generic.List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            // The four commands are listed in the same order Bind creates them, each with
            // ParameterType void so none takes an argument.
            list.Add(new ViewModelCommandInfo("RacerListStart", RacerListStart) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("RacerListCleanup", RacerListCleanup) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("RacerListReset", RacerListReset) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("RacerListStop", RacerListStop) { ParameterType = typeof(void) });
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            // Same flag pair as the race list in RaceManager, the combination used for a
            // collection of view models.
            list.Add(new ViewModelPropertyInfo(_RacerList, true, true, false, false));
        }
    }
}
