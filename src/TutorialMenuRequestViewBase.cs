/*
 * Base view for a tutorial part that names a menu and how to move to it. MenuTarget and
 * MenuTransitionType are set in the inspector and copied into the view model when it is
 * initialized, after the inherited part setup.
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
    public class TutorialMenuRequestViewBase : TutorialPartView
    {
        
        [HideInInspector]
        [UFGroup("View Model Properties")]
        [SerializeField]
        public  string _MenuTarget;
        
        [HideInInspector]
        [UFGroup("View Model Properties")]
        [SerializeField]
        public  MenuTransitionType _MenuTransitionType;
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
                return typeof(TutorialMenuRequestViewModel);
            }
        }
        
        public TutorialMenuRequestViewModel TutorialMenuRequest
        {
            get
            {
                // Gives null before a model is bound; a model of another type throws on the cast.
                return ((TutorialMenuRequestViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            TutorialMenuRequestViewModel casted = ((TutorialMenuRequestViewModel)(model));
            casted.MenuTarget = _MenuTarget;
            // The enum value is copied directly, so a field never set in the inspector carries the
            // enum's zero value.
            casted.MenuTransitionType = _MenuTransitionType;
        }
        
        public override void Bind()
        {
            base.Bind();
        }
    }
}
