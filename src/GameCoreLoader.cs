/*
 * Load only calls the base registration; this subclass adds nothing further.
 */
using Invert.StateMachine;
using uFrame.MVVM;
using UnityEngine;
using uFrame.Kernel;
using uFrame.IOC;

namespace Draterex
{
    public class GameCoreLoader : GameCoreLoaderBase
    {
        public override void Load()
        {
            base.Load();

        }
    }
}
