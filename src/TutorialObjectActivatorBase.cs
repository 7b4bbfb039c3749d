/*
 * Base view for a tutorial part that raises FinishPart and ActivatePart on a plain
 * TutorialPartViewModel. It declares its own TutorialPart accessor and Execute methods with the
 * same names and bodies as the inherited ones, so calls made through this type use these. Each
 * pushes a command with the part model as Sender.
 */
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
    public class TutorialObjectActivatorBase : TutorialPartView
    {
        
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
        }
        
        public virtual void ExecuteFinishPart()
        {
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
        
        /// <summary>
        /// The given command object is forwarded after its Sender is replaced, so any other fields
        /// set by the caller reach the handlers.
        /// </summary>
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
