/*
 * Base view for a goal reached by a button press, adding a mask reference to the goal view it
 * extends. InitializeViewModel resolves the assigned mask view to its view model before handing it
 * to this goal's model.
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
    public class TutorialGoalButtonPressViewBase : TutorialGoalView
    {
        
        [HideInInspector]
        [UFGroup("View Model Properties")]
        [SerializeField]
        public  uFrame.MVVM.ViewBase _Mask;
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
                return typeof(TutorialGoalButtonPressViewModel);
            }
        }
        
        public TutorialGoalButtonPressViewModel TutorialGoalButtonPress
        {
            get
            {
                return ((TutorialGoalButtonPressViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            TutorialGoalButtonPressViewModel casted = ((TutorialGoalButtonPressViewModel)(model));
			// An unassigned mask gives null. An assigned view whose model is not a
			// TutorialBlockMaskViewModel also gives null, because the as-cast yields null instead
			// of throwing.
			casted.Mask = _Mask != null? (uFrame.MVVM.Services.ViewService.FetchViewModel(_Mask) as TutorialBlockMaskViewModel) : null;
        }
        
        public override void Bind()
        {
            base.Bind();
        }
    }
}
