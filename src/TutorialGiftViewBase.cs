/*
 * Base view for a tutorial gift. Three inspector values seed the view model, and two methods per
 * command push FinishPart or ActivatePart into the model's streams with the gift set as Sender.
 * The parameterless forms build a new command; the overloads take a caller's command and overwrite
 * its Sender before forwarding it.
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
    public class TutorialGiftViewBase : uFrame.MVVM.ViewBase
    {
        
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public  string _GiftTarget;
        
        [UFGroup("View Model Properties")]
        [SerializeField]
        [HideInInspector]
        public  string _Gift;
        
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public  int _GiftValue;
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
                return typeof(TutorialGiftViewModel);
            }
        }
        
        public TutorialGiftViewModel TutorialGift
        {
            get
            {
                // Gives null before a model is bound; a model of another type throws on the cast.
                return ((TutorialGiftViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            TutorialGiftViewModel casted = ((TutorialGiftViewModel)(model));
            // The inspector values are copied as they stand, with no checks, each time a model is
            // initialized.
            casted.GiftTarget = _GiftTarget;
            casted.Gift = _Gift;
            casted.GiftValue = _GiftValue;
        }
        
        public override void Bind()
        {
            // Binds nothing beyond the base, since this view has no toggles that subscribe it to
            // its own commands.
            base.Bind();
        }
        
        public virtual void ExecuteFinishPart()
        {
            TutorialGift.FinishPart.OnNext(new FinishPartCommand()
            {
                Sender = TutorialGift,
            });
        }
        
        public virtual void ExecuteActivatePart()
        {
            TutorialGift.ActivatePart.OnNext(new ActivatePartCommand()
            {
                Sender = TutorialGift,
            });
        }

        #region Command Handlers (Exposed to Sub-Class)
        
        public virtual void ExecuteFinishPart(FinishPartCommand command)
        {
            // The caller's Sender is replaced, so handlers see this gift's model.
            command.Sender = TutorialGift;
            TutorialGift.FinishPart.OnNext(command);
        }
        
        public virtual void ExecuteActivatePart(ActivatePartCommand command)
        {
            command.Sender = TutorialGift;
            TutorialGift.ActivatePart.OnNext(command);
        }

        #endregion
    }
}
