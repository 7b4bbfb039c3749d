/*
 * Base view for tutorial parts. Bind subscribes two overridable handlers to the model's
 * ActivatePart and FinishPart commands, each behind an inspector toggle that defaults to true.
 * Subclasses override ActivatePartExecuted and FinishPartExecuted to react. The Execute methods
 * push the same commands into the model with the part model as Sender, so a part can both raise
 * and handle its own commands.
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
    public class TutorialPartViewBase : uFrame.MVVM.ViewBase
    {
        
        /// <summary>
        /// Turning either toggle off leaves the matching handler unsubscribed, so overriding that
        /// handler has no effect.
        /// </summary>
        [HideInInspector]
        [UFToggleGroup("ActivatePart")]
        public  bool _BindActivatePart = true;
        
        [HideInInspector]
        [UFToggleGroup("FinishPart")]
        public  bool _BindFinishPart = true;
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
                return typeof(TutorialPartViewModel);
            }
        }
        
        public TutorialPartViewModel TutorialPart
        {
            get
            {
                return ((TutorialPartViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }
        
        public override void Bind()
        {
            base.Bind();
            if (_BindActivatePart)
            {
                // The handler runs each time the command is executed on the model, not only when
                // this view raised it.
                this.BindCommandExecuted(TutorialPart.ActivatePart, ActivatePartExecuted);
            }
            if (_BindFinishPart)
            {
                this.BindCommandExecuted(TutorialPart.FinishPart, FinishPartExecuted);
            }
        }
        
        /// <summary>
        /// Empty by default, so parts without activation behaviour need no override.
        /// </summary>
        public virtual void ActivatePartExecuted(ActivatePartCommand command)
        {
        }
        
        public virtual void FinishPartExecuted(FinishPartCommand command)
        {
        }
        
        public virtual void ExecuteFinishPart()
        {
            // Builds a new command per call, with Sender set to the part model.
            TutorialPart.FinishPart.OnNext(new FinishPartCommand()
            {
                Sender = TutorialPart,
            });
        }
        
        public virtual void ExecuteActivatePart()
        {
            TutorialPart.ActivatePart.OnNext(new ActivatePartCommand()
            {
                Sender = TutorialPart,
            });
        }

        #region Command Handlers (Exposed to Sub-Class)
        
        public virtual void ExecuteFinishPart(FinishPartCommand command)
        {
            command.Sender = TutorialPart;
            TutorialPart.FinishPart.OnNext(command);
        }
        
        public virtual void ExecuteActivatePart(ActivatePartCommand command)
        {
            command.Sender = TutorialPart;
            TutorialPart.ActivatePart.OnNext(command);
        }

        #endregion
    }
}
