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
    /// When the part runs, it sets Target active (or inactive when Activate is off) and finishes.
    /// </summary>
    public class TutorialObjectActivator : TutorialObjectActivatorBase
    {
        public GameObject Target;

        public bool Activate = true;

        public override void ActivatePartExecuted(ActivatePartCommand command)
        {
            base.ActivatePartExecuted(command);
            Target.SetActive(Activate);
            ExecuteFinishPart();
        }
    }
}
