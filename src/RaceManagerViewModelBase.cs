/*
 * Holds a collection of race view models and a parameterless command, GetAvailableRaces, which is
 * published as an empty command object to whatever subscribes to the signal. Bind creates both, so
 * it must run before Read, Write or the Execute method. The collection is saved and restored only
 * when the stream asks for deep serialization, so a shallow save leaves the races out entirely.
 */
using System.Collections.Generic;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
namespace Draterex
{
    public class RaceManagerViewModelBase : ViewModel {
        
        private ModelCollection<RaceViewModel> _Races;
        
        private Signal<GetAvailableRacesCommand> _GetAvailableRaces;
        
        public RaceManagerViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual ModelCollection<RaceViewModel> Races {
            get {
                return _Races;
            }
            set {
                _Races = value;
            }
        }
        
        public virtual  Signal<GetAvailableRacesCommand> GetAvailableRaces {
            get {
                return _GetAvailableRaces;
            }
            set {
                _GetAvailableRaces = value;
            }
        }
        
        public override void Bind() {
            base.Bind();
            GetAvailableRaces = new Signal<GetAvailableRacesCommand>(this);
            _Races = new ModelCollection<RaceViewModel>(this, "Races");
        }
        
        public virtual void ExecuteGetAvailableRaces() {
            // Each call sends a fresh GetAvailableRacesCommand carrying no data, and the signal's
            // subscribers decide what happens.
            GetAvailableRaces.OnNext(new GetAvailableRacesCommand());
        }
        
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            // Without deep serialization the existing Races are left exactly as they are.
            if (stream.DeepSerialize) {
                // Cleared first so that loaded races replace the current ones instead of being
                // appended. For example, three races in memory and two in the stream leave two.
                Races.Clear();
                Races.AddRange(stream.DeserializeObjectArray<RaceViewModel>("Races", null));
            }
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            if (stream.DeepSerialize) {
                stream.SerializeArray<RaceViewModel>("Races", Races);
            }
        }
        
        /// <summary>
        /// This method allows you to modify the ViewModel's available commands.  This is primarely used in view designers for determining what can be bound.
        /// </summary>
        /// <param name="list">The command list.</param>
        protected override void FillCommands(System.Collections.Generic.List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            // ParameterType void marks the command as taking no argument.
            list.Add(new ViewModelCommandInfo("GetAvailableRaces", GetAvailableRaces) { ParameterType = typeof(void) });
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            // The first two flags are true here, the combination these view models give a
            // collection of view models.
            list.Add(new ViewModelPropertyInfo(_Races, true, true, false, false));
        }
    }
}
