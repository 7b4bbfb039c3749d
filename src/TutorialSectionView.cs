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
    public class TutorialSectionView : TutorialSectionViewBase
    {
        public override void KernelLoaded()
        {
            base.KernelLoaded();
            // Cleared first so a repeated kernel load does not add the same parts twice.
            TutorialSection.Parts.Clear();
            TutorialSection.Initialized = false;
            // Parts are collected one frame later, once the child part views have their view
            // models. A child with no part view model at that moment is skipped.
            Observable.TimerFrame(1, FrameCountType.Update).Subscribe(_ =>
            {
                RetrieveParts();
            });
        }

        private void RetrieveParts()
        {
            // Only direct children are parts, in their order under this section.
            foreach (Transform child in transform)
            {
                var partVM = child.GetViewModel<TutorialPartViewModel>();
                if (partVM == null)
                {
                    continue;
                }
                TutorialSection.Parts.Add(partVM);
            }
            TutorialSection.Initialized = true;
        }
    }
}
