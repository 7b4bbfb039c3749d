/*
 * Base view for a control that resets tutorials. It binds to a TutorialResetViewModel and raises
 * its ResetTutorials command, either as a new command or as the caller's command, with the reset
 * model set as Sender. It keeps no inspector values and subscribes to nothing itself.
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
    public class TutorialResetButtonBase : uFrame.MVVM.ViewBase
    {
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
                return typeof(TutorialResetViewModel);
            }
        }
        
        public TutorialResetViewModel TutorialReset
        {
            get
            {
                return ((TutorialResetViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }
        
        public override void Bind()
        {
            base.Bind();
        }
        
        public virtual void ExecuteResetTutorials()
        {
            // Pushing to the stream is all this view does; the reset itself happens in whatever
            // handles ResetTutorials.
            TutorialReset.ResetTutorials.OnNext(new ResetTutorialsCommand()
            {
                Sender = TutorialReset,
            });
        }

        #region Command Handlers (Exposed to Sub-Class)
        
        public virtual void ExecuteResetTutorials(ResetTutorialsCommand command)
        {
            // Sender is overwritten, so handlers see the reset model.
            command.Sender = TutorialReset;
            TutorialReset.ResetTutorials.OnNext(command);
        }

        #endregion
    }
}
