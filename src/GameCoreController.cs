/*
 * Empty subclass; all GameCore command wiring and handler hooks come from GameCoreControllerBase.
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
    public class GameCoreController : GameCoreControllerBase
    {
    }
}
