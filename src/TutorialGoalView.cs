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
    /// The concrete goal view. It only defers to TutorialGoalViewBase; the goal kinds derive from
    /// it.
    /// </summary>
    public class TutorialGoalView : TutorialGoalViewBase
    {
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }
        
        public override void Bind()
        {
            base.Bind();
        }
    }
}
