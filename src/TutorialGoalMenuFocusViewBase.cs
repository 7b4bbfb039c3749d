/*
 * Base view for a goal tied to menu focus. It extends the goal view with one inspector string,
 * Focus, which InitializeViewModel copies into the view model after the inherited setup runs.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Services;
using uFrame.MVVM.Bindings;
using uFrame.Attributes;
using Draterex;

namespace Draterex
{
    public class TutorialGoalMenuFocusViewBase : TutorialGoalView
    {
        
        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public  string _Focus;
        public override string DefaultIdentifier
        {
            get
            {
                return base.DefaultIdentifier;
            }
        }
        
        public override Type ViewModelType
        {
            get
            {
                return typeof(TutorialGoalMenuFocusViewModel);
            }
        }
        
        public TutorialGoalMenuFocusViewModel TutorialGoalMenuFocus
        {
            get
            {
                // Gives null before a model is bound and throws if the bound model is another
                // type.
                return ((TutorialGoalMenuFocusViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            // Runs the inherited initialization first; Focus is then assigned on top of it.
            base.InitializeViewModel(model);
            TutorialGoalMenuFocusViewModel casted = ((TutorialGoalMenuFocusViewModel)(model));
            casted.Focus = _Focus;
        }
        
        public override void Bind()
        {
            base.Bind();
        }
    }
}
