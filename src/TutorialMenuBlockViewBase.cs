/*
 * Base view for a tutorial part that carries two blocking flags from the inspector,
 * BlockHardwareButtons and BlockMenuTransitions. InitializeViewModel copies both into the view
 * model after the inherited part setup runs.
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
    public class TutorialMenuBlockViewBase : TutorialPartView
    {
        
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public  bool _BlockHardwareButtons;
        
        [UFGroup("View Model Properties")]
        [SerializeField]
        [HideInInspector]
        public  bool _BlockMenuTransitions;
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
                return typeof(TutorialMenuBlockViewModel);
            }
        }
        
        public TutorialMenuBlockViewModel TutorialMenuBlock
        {
            get
            {
                return ((TutorialMenuBlockViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            TutorialMenuBlockViewModel casted = ((TutorialMenuBlockViewModel)(model));
            // The flags are copied on every initialization and only in this direction, so later
            // changes on the model are not reflected back into these fields.
            casted.BlockHardwareButtons = _BlockHardwareButtons;
            casted.BlockMenuTransitions = _BlockMenuTransitions;
        }
        
        public override void Bind()
        {
            // Adds no bindings; any command handling comes from the inherited part view.
            base.Bind();
        }
    }
}
