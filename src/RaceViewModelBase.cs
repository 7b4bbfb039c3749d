/*
 * Describes one race through five reactive values (name, competitor count, difficulty, level name
 * and race type), two collections of results and reward integers, and a SelectRace command. Bind
 * creates every property, collection and signal, so it must run before any accessor, Read or
 * Write. Serialization covers only the five single values and stores the two enum-typed ones as
 * integers. Results and Rewards are neither written nor read. FillCommands and FillProperties
 * expose the same members to view designers.
 */
using System;
using System.Collections.Generic;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
namespace Draterex
{
    public class RaceViewModelBase : ViewModel {
        
        /// <summary>
        /// These property objects stay null until Bind, and the plain-valued accessors below read
        /// and write through them.
        /// </summary>
        private P<string> _NameProperty;
        
        private P<int> _CompetitorsProperty;
        
        private P<Difficulty> _DifficultyProperty;
        
        private P<string> _LevelNameProperty;
        
        private P<RaceType> _TypeProperty;
        
        private ModelCollection<RaceResult> _Results;
        
        private ModelCollection<int> _Rewards;
        
        private Signal<SelectRaceCommand> _SelectRace;
        
        public RaceViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual  P<string> NameProperty {
            get {
                return _NameProperty;
            }
            set {
                _NameProperty = value;
            }
        }
        
        public virtual  P<int> CompetitorsProperty {
            get {
                return _CompetitorsProperty;
            }
            set {
                _CompetitorsProperty = value;
            }
        }
        
        public virtual  P<Difficulty> DifficultyProperty {
            get {
                return _DifficultyProperty;
            }
            set {
                _DifficultyProperty = value;
            }
        }
        
        public virtual  P<string> LevelNameProperty {
            get {
                return _LevelNameProperty;
            }
            set {
                _LevelNameProperty = value;
            }
        }
        
        public virtual  P<RaceType> TypeProperty {
            get {
                return _TypeProperty;
            }
            set {
                _TypeProperty = value;
            }
        }
        
        /// <summary>
        /// Like the other value accessors, this forwards to its P object, so setting it is seen by
        /// anything bound to NameProperty. Before Bind it throws.
        /// </summary>
        public virtual string Name {
            get {
                return NameProperty.Value;
            }
            set {
                NameProperty.Value = value;
            }
        }
        
        public virtual int Competitors {
            get {
                return CompetitorsProperty.Value;
            }
            set {
                CompetitorsProperty.Value = value;
            }
        }
        
        public virtual Difficulty Difficulty {
            get {
                return DifficultyProperty.Value;
            }
            set {
                DifficultyProperty.Value = value;
            }
        }
        
        public virtual string LevelName {
            get {
                return LevelNameProperty.Value;
            }
            set {
                LevelNameProperty.Value = value;
            }
        }
        
        public virtual RaceType Type {
            get {
                return TypeProperty.Value;
            }
            set {
                TypeProperty.Value = value;
            }
        }
        
        public virtual ModelCollection<RaceResult> Results {
            get {
                return _Results;
            }
            set {
                _Results = value;
            }
        }
        
        public virtual ModelCollection<int> Rewards {
            get {
                return _Rewards;
            }
            set {
                _Rewards = value;
            }
        }
        
        public virtual  Signal<SelectRaceCommand> SelectRace {
            get {
                return _SelectRace;
            }
            set {
                _SelectRace = value;
            }
        }
        
        public override void Bind() {
            base.Bind();
            // Assigned through the virtual property setter, unlike the P fields and collections,
            // which are set directly on their backing fields.
            SelectRace = new Signal<SelectRaceCommand>(this);
            _NameProperty = new P<string>(this, "Name");
            _CompetitorsProperty = new P<int>(this, "Competitors");
            _DifficultyProperty = new P<Difficulty>(this, "Difficulty");
            _LevelNameProperty = new P<string>(this, "LevelName");
            _TypeProperty = new P<RaceType>(this, "Type");
            _Results = new ModelCollection<RaceResult>(this, "Results");
            // Each call to Bind replaces both collections with new ones, so any items they held
            // are no longer referenced here.
            _Rewards = new ModelCollection<int>(this, "Rewards");
        }
        
        public virtual void ExecuteSelectRace() {
            // Publishes a new SelectRaceCommand carrying no data to the signal's subscribers.
            SelectRace.OnNext(new SelectRaceCommand());
        }
        
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            Name = stream.DeserializeString("Name");
            Competitors = stream.DeserializeInt("Competitors");
            // Difficulty and Type travel as int, and the cast back yields whichever enum member
            // has that number. Changing the enum's numbering would therefore change what
            // previously saved data loads as.
            Difficulty = ((Difficulty)(stream.DeserializeInt("Difficulty")));
            LevelName = stream.DeserializeString("LevelName");
            Type = ((RaceType)(stream.DeserializeInt("Type")));
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            // Keys and order mirror Read: Name, Competitors, Difficulty, LevelName, Type. A key
            // changed on one side only would no longer match the other.
            stream.SerializeString("Name", Name);
            stream.SerializeInt("Competitors", Competitors);
            stream.SerializeInt("Difficulty", ((int)(Difficulty)));
            stream.SerializeString("LevelName", LevelName);
            stream.SerializeInt("Type", ((int)(Type)));
        }
        
        /// <summary>
        /// This method allows you to modify the ViewModel's available commands.  This is primarely used in view designers for determining what can be bound.
        /// </summary>
        /// <param name="list">The command list.</param>
        protected override void FillCommands(System.Collections.Generic.List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            // Registered with ParameterType void, so designers treat SelectRace as taking no
            // argument.
            list.Add(new ViewModelCommandInfo("SelectRace", SelectRace) { ParameterType = typeof(void) });
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_NameProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_CompetitorsProperty, false, false, false, false));
            // The third flag is set only for Difficulty and Type, the two values cast to int for
            // the stream.
            list.Add(new ViewModelPropertyInfo(_DifficultyProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(_LevelNameProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_TypeProperty, false, false, true, false));
            // The second flag marks a collection. The first stays false here, unlike the
            // view-model collections in RaceManager and RacerList, which set both.
            list.Add(new ViewModelPropertyInfo(_Results, false, true, false, false));
            list.Add(new ViewModelPropertyInfo(_Rewards, false, true, false, false));
        }
    }
}
