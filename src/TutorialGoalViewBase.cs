/*
 * Base view for a tutorial goal, a kind of part view that adds a GoalReached command. It sets no
 * fields of its own. Its two Execute methods push GoalReached into the model's stream with the
 * goal model as Sender, either as a fresh command or as the caller's command with its Sender
 * replaced.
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
    public class TutorialGoalViewBase : TutorialPartView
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
                return typeof(TutorialGoalViewModel);
            }
        }
        
        public TutorialGoalViewModel TutorialGoal
        {
            get
            {
                return ((TutorialGoalViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }
        
        public override void Bind()
        {
            // No GoalReached subscription is made here, so this view raises the command but does
            // not react to it itself.
            base.Bind();
        }
        
        public virtual void ExecuteGoalReached()
        {
            TutorialGoal.GoalReached.OnNext(new GoalReachedCommand()
            {
                Sender = TutorialGoal,
            });
        }

        #region Command Handlers (Exposed to Sub-Class)
        
        public virtual void ExecuteGoalReached(GoalReachedCommand command)
        {
            // The caller's command is forwarded after its Sender is replaced, so any other fields
            // set on it reach the handlers.
            command.Sender = TutorialGoal;
            TutorialGoal.GoalReached.OnNext(command);
        }

        #endregion
    }
}
