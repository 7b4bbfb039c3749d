/*
 * Gathers the section view models under this container once the kernel has loaded, and marks the
 * container initialized when none of them is still initializing. KernelLoaded resets the list and
 * the flag, then after a one-second timer RetrieveTutorials scans the direct children and counts
 * sections that are not yet initialized in _initsInProgress. Each counted section's first true
 * Initialized value calls SectionInitialized, which counts down and sets the flag when the count
 * reaches zero.
 */
using System;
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
    public class TutorialContainerView : TutorialContainerViewBase
    {
        private int _initsInProgress;
        
        public override void KernelLoaded()
        {
            base.KernelLoaded();
            // Cleared here because RetrieveTutorials only appends.
            TutorialContainer.Sections.Clear();
            TutorialContainer.Initialized = false;
            // DisposeWith ties the timer subscription to this GameObject.
            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ =>
            {
                RetrieveTutorials();
            }).DisposeWith(gameObject);
        }

        private void RetrieveTutorials()
        {
            _initsInProgress = 0;
            foreach (Transform child in transform)
            {
                var sectionVM = child.GetViewModel<TutorialSectionViewModel>();
                if (sectionVM == null)
                {
                    Debug.Log("Empty section: " + child.name);
                    continue;
                }
                TutorialContainer.Sections.Add(sectionVM);
                if (!sectionVM.Initialized)
                {
                    _initsInProgress++;
                    Debug.Log(TutorialContainer.Identifier + " inits in progress: " + _initsInProgress + ", " + sectionVM.Identifier);
                    // Take(1) lets each section count down only once, even if its Initialized
                    // value later toggles.
                    sectionVM.InitializedProperty.Where(initialized => initialized == true).Take(1).Subscribe(_ => SectionInitialized());
                }
            }
            // Example: three children, one without a view model and two already initialized, leave
            // the count at 0, so the container is marked at once.
            if (_initsInProgress == 0)
            {
                TutorialContainer.Initialized = true;
            }
        }

        private void SectionInitialized()
        {
            _initsInProgress--;
            Debug.Log(TutorialContainer.Identifier + " inits in progress");
            if (_initsInProgress <= 0)
            {
                TutorialContainer.Initialized = true;
            }
        }
    }
}
