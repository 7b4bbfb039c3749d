using UniRx;
using UnityEngine;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.IOC;
using uFrame.Kernel;
using Draterex;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.ViewModels;
using uFrame.Serialization;
using uFrame.Serialization.Surrogates;
using uFrame.Hierarchy;
using uFrame.Attributes;
using uFrame.MVVM.Services;

namespace Draterex
{
    /// <summary>
    /// When the part runs, it sets the game's time scale to TimeScale and finishes.
    /// </summary>
    public class TutorialTimeScale : TutorialTimeScaleBase
    {
        public float TimeScale = 1f;

        public override void ActivatePartExecuted(ActivatePartCommand command)
        {
            base.ActivatePartExecuted(command);
            Time.timeScale = TimeScale;
            ExecuteFinishPart();
        }
    }
}
