/*
 * Overrides that only defer to the base: initialization wires the Deactivate command to its
 * handler and adds the view model to the manager, and Deactivate stays an empty hook.
 */
using UnityEngine;
using uFrame.IOC;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using Invert.StateMachine;
using ViewModel = uFrame.MVVM.ViewModel;

namespace Draterex
{
    public class WorldObjectController : WorldObjectControllerBase
    {
        public override void InitializeWorldObject(WorldObjectViewModel viewModel)
        {
            base.InitializeWorldObject(viewModel);
        }

        public override void Deactivate(WorldObjectViewModel viewModel)
        {
            base.Deactivate(viewModel);
        }
    }
}
