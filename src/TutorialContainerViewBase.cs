/*
 * Base view for a tutorial container: inspector fields seed its view model, and its methods raise
 * the model's commands. InitializeViewModel copies the three serialized values into the model.
 * Bind hooks FinishTutorial to an overridable handler when its toggle is on. Each Execute method
 * pushes a command into the matching stream with the container set as Sender.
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
    public class TutorialContainerViewBase : uFrame.MVVM.ViewBase
    {
        
        [UFGroup("View Model Properties")]
        [SerializeField]
        [HideInInspector]
        public  string _TutorialID;
        
        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public  bool _TriggerOnEnable;
        
        [HideInInspector]
        [UFGroup("View Model Properties")]
        [SerializeField]
        public  bool _Initialized;
        
        /// <summary>
        /// When false, Bind skips the FinishTutorial subscription, so FinishTutorialExecuted never
        /// runs for this view.
        /// </summary>
        [HideInInspector]
        [UFToggleGroup("FinishTutorial")]
        public  bool _BindFinishTutorial = true;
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
                return typeof(TutorialContainerViewModel);
            }
        }
        
        public TutorialContainerViewModel TutorialContainer
        {
            get
            {
                // Plain cast: gives null before a model is bound and throws InvalidCastException
                // if the bound model is another type.
                return ((TutorialContainerViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            TutorialContainerViewModel casted = ((TutorialContainerViewModel)(model));
            // The copies run each time a model is initialized, so the inspector values replace
            // whatever the model held for these three properties.
            casted.TutorialID = _TutorialID;
            casted.TriggerOnEnable = _TriggerOnEnable;
            casted.Initialized = _Initialized;
        }
        
        public override void Bind()
        {
            base.Bind();
            if (_BindFinishTutorial)
            {
                this.BindCommandExecuted(TutorialContainer.FinishTutorial, FinishTutorialExecuted);
            }
        }
        
        /// <summary>
        /// Empty hook; subclasses override it to react when FinishTutorial is executed on the
        /// model.
        /// </summary>
        public virtual void FinishTutorialExecuted(FinishTutorialCommand command)
        {
        }
        
        public virtual void ExecuteStartTutorial()
        {
            // Builds a fresh command with the container as Sender and pushes it to every
            // subscriber of StartTutorial.
            TutorialContainer.StartTutorial.OnNext(new StartTutorialCommand()
            {
                Sender = TutorialContainer,
            });
        }
        
        public virtual void ExecuteFinishTutorial()
        {
            TutorialContainer.FinishTutorial.OnNext(new FinishTutorialCommand()
            {
                Sender = TutorialContainer,
            });
        }
        
        public virtual void ExecuteSkipTutorial()
        {
            TutorialContainer.SkipTutorial.OnNext(new SkipTutorialCommand()
            {
                Sender = TutorialContainer,
            });
        }
        
        public virtual void ExecuteCancelTutorial()
        {
            TutorialContainer.CancelTutorial.OnNext(new CancelTutorialCommand()
            {
                Sender = TutorialContainer,
            });
        }

        #region Command Handlers (Exposed to Sub-Class)
        
        public virtual void ExecuteStartTutorial(StartTutorialCommand command)
        {
            // Sender is overwritten even if the caller set one, so handlers see this container.
            command.Sender = TutorialContainer;
            TutorialContainer.StartTutorial.OnNext(command);
        }
        
        public virtual void ExecuteFinishTutorial(FinishTutorialCommand command)
        {
            command.Sender = TutorialContainer;
            TutorialContainer.FinishTutorial.OnNext(command);
        }
        
        public virtual void ExecuteSkipTutorial(SkipTutorialCommand command)
        {
            command.Sender = TutorialContainer;
            TutorialContainer.SkipTutorial.OnNext(command);
        }
        
        /// <summary>
        /// Like the other overloads, this forwards the caller's command object itself, so any extra
        /// fields set on it reach the handlers.
        /// </summary>
        public virtual void ExecuteCancelTutorial(CancelTutorialCommand command)
        {
            command.Sender = TutorialContainer;
            TutorialContainer.CancelTutorial.OnNext(command);
        }

        #endregion
    }
}
