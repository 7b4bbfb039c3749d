/*
 * Gives the racer markers a typed view of the shared TMRCore model, so that changes to its Racers
 * reach two empty hooks that a subclass overrides.
 */
namespace Draterex {
    using System;
    using uFrame.MVVM;
    using uFrame.MVVM.Bindings;
    using UnityEngine;
    
    
    /// <summary>
    /// Base view over the shared TMRCoreViewModel for the racer markers: binds the Racers
    /// collection to RacersOnAdd/RacersOnRemove; the game state hooks come from GameCoreView.
    /// </summary>
    public class RacerIndicatorsBase : GameCoreView {
        
        /// <summary>
        /// Clearing this skips the collection binding in Bind, so neither hook ever fires.
        /// </summary>
        [UFToggleGroup("Racers")]
        [HideInInspector()]
        public bool _BindRacers = true;
        
        public override string DefaultIdentifier {
            get {
                return "TMRCore";
            }
        }
        
        public override Type ViewModelType {
            get {
                return typeof(TMRCoreViewModel);
            }
        }
        
        /// <summary>
        /// A direct cast of ViewModelObject: it is null before a model is set, and it throws if the
        /// object is another type.
        /// </summary>
        public TMRCoreViewModel TMRCore {
            get {
                return ((TMRCoreViewModel)(this.ViewModelObject));
            }
        }
        
        /// <summary>
        /// TMRCore must already hold a model here, since the collection binding reads its Racers.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if ((this._BindRacers == true)) {
                ViewBindings.BindCollection<RacerViewModel>(this, this.TMRCore.Racers, this.RacersOnAdd, this.RacersOnRemove);
            }
        }
        
        /// <summary>
        /// Empty here; a subclass overrides these hooks to react to each racer that is added or
        /// removed.
        /// </summary>
        public virtual void RacersOnAdd(RacerViewModel arg1) {
        }
        
        public virtual void RacersOnRemove(RacerViewModel arg1) {
        }
    }
}
