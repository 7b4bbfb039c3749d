/*
 * Extends the concrete race view model with tuner details: four string values and a collection of
 * integer stats. Bind runs the race Bind first and then adds the tuner members. Read and Write
 * only call the race versions, so the tuner values and stats are never saved or loaded and keep
 * whatever they held. FillProperties appends the tuner entries after all the race entries.
 */
using System.Collections.Generic;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
namespace Draterex
{
    /// <summary>
    /// Derives from RaceViewModel rather than RaceViewModelBase, so it also inherits SelectRace and
    /// every race value, collection and serialization step.
    /// </summary>
    public class TunerRaceViewModelBase : RaceViewModel {
        
        private P<string> _TunerNameProperty;
        
        private P<string> _TunerPictureProperty;
        
        private P<string> _TunerDataProperty;
        
        private P<string> _TunerCarProperty;
        
        /// <summary>
        /// Holds integers, like the inherited Rewards collection; this class gives no meaning to
        /// individual entries.
        /// </summary>
        private ModelCollection<int> _TunerStats;
        
        public TunerRaceViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual  P<string> TunerNameProperty {
            get {
                return _TunerNameProperty;
            }
            set {
                _TunerNameProperty = value;
            }
        }
        
        public virtual  P<string> TunerPictureProperty {
            get {
                return _TunerPictureProperty;
            }
            set {
                _TunerPictureProperty = value;
            }
        }
        
        public virtual  P<string> TunerDataProperty {
            get {
                return _TunerDataProperty;
            }
            set {
                _TunerDataProperty = value;
            }
        }
        
        public virtual  P<string> TunerCarProperty {
            get {
                return _TunerCarProperty;
            }
            set {
                _TunerCarProperty = value;
            }
        }
        
        /// <summary>
        /// Forwards to TunerNameProperty and, like the other tuner accessors, throws if used before
        /// Bind.
        /// </summary>
        public virtual string TunerName {
            get {
                return TunerNameProperty.Value;
            }
            set {
                TunerNameProperty.Value = value;
            }
        }
        
        public virtual string TunerPicture {
            get {
                return TunerPictureProperty.Value;
            }
            set {
                TunerPictureProperty.Value = value;
            }
        }
        
        public virtual string TunerData {
            get {
                return TunerDataProperty.Value;
            }
            set {
                TunerDataProperty.Value = value;
            }
        }
        
        public virtual string TunerCar {
            get {
                return TunerCarProperty.Value;
            }
            set {
                TunerCarProperty.Value = value;
            }
        }
        
        public virtual ModelCollection<int> TunerStats {
            get {
                return _TunerStats;
            }
            set {
                _TunerStats = value;
            }
        }
        
        public override void Bind() {
            // base.Bind must come first, because it creates the race properties and SelectRace
            // that Read, Write and the fill methods also rely on.
            base.Bind();
            _TunerNameProperty = new P<string>(this, "TunerName");
            _TunerPictureProperty = new P<string>(this, "TunerPicture");
            _TunerDataProperty = new P<string>(this, "TunerData");
            _TunerCarProperty = new P<string>(this, "TunerCar");
            _TunerStats = new ModelCollection<int>(this, "TunerStats");
        }
        
        /// <summary>
        /// Only the inherited race values move through the stream. TunerName, TunerPicture,
        /// TunerData, TunerCar and TunerStats do not.
        /// </summary>
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
        }
        
        /// <summary>
        /// This method allows you to modify the ViewModel's available commands.  This is primarely used in view designers for determining what can be bound.
        /// </summary>
        /// <param name="list">The command list.</param>
        protected override void FillCommands(System.Collections.Generic.List<ViewModelCommandInfo> list) {
            // Adds no commands; SelectRace comes from the race base.
            base.FillCommands(list);
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            // These entries are listed after the race properties because base.FillProperties runs
            // first. The flags match the race's own string values.
            list.Add(new ViewModelPropertyInfo(_TunerNameProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_TunerPictureProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_TunerDataProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_TunerCarProperty, false, false, false, false));
            // The second flag is true to mark a collection, as for the inherited Results and
            // Rewards.
            list.Add(new ViewModelPropertyInfo(_TunerStats, false, true, false, false));
        }
    }
}
