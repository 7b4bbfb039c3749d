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
    /// The concrete menu-focus goal view; its controller finishes the part when the Focus menu is
    /// in focus.
    /// </summary>
    public class TutorialGoalMenuFocusView : TutorialGoalMenuFocusViewBase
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
