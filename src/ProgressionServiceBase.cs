/*
 * Base service whose Setup subscribes ActorProgressHandler to ActorProgress events, so overrides
 * receive events only if they call base.Setup; the handler itself does nothing here.
 */
using UnityEngine;
using UniRx;
using uFrame.Kernel;
using uFrame.IOC;
using System;
using uFrame.MVVM;

namespace Draterex {
    /// <summary>
    /// Supports the Progression functions
    /// </summary>
    public class ProgressionServiceBase : uFrame.Kernel.SystemServiceMonoBehavior {
        public ProgressionServiceBase() {
        }
        public override void Setup() {
            base.Setup();
            this.OnEvent<ActorProgress>().Subscribe(ActorProgressHandler);
        }
        public virtual void ActorProgressHandler(ActorProgress data) {
        }
    }
}
