/*
 * Base view for a tutorial section. Eight inspector values seed its view model, and Bind connects
 * the Active property and three commands to overridable handlers, each behind a toggle.
 * InitializeViewModel resolves the mask view to its view model and copies the other values as they
 * stand. Subclasses react through ActiveChanged, OpenSectionExecuted, CloseSectionExecuted and
 * NextPartExecuted. The Execute methods raise those three commands and also SkipSection and
 * CancelSection, each with the section model as Sender.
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
    public class TutorialSectionViewBase : uFrame.MVVM.ViewBase
    {
        
        [UFGroup("View Model Properties")]
        [SerializeField]
        [HideInInspector]
        public  bool _ControlOverride;
        
        [UFGroup("View Model Properties")]
        [SerializeField]
        [HideInInspector]
        public  string _SectionID;
        
        /// <summary>
        /// Holds the mask's view, not its model; InitializeViewModel turns it into the mask view
        /// model.
        /// </summary>
        [UFGroup("View Model Properties")]
        [SerializeField]
        [HideInInspector]
        public  uFrame.MVVM.ViewBase _Mask;
        
        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public  bool _Active;
        
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public  int _PartIndex;
        
        [UFGroup("View Model Properties")]
        [SerializeField]
        [HideInInspector]
        public  bool _OpenMaskOnStart;
        
        /// <summary>
        /// The container view waits for this value on the model to turn true before it counts the
        /// section as ready, so leaving it false here makes the container wait for the model to set
        /// it.
        /// </summary>
        [HideInInspector]
        [UFGroup("View Model Properties")]
        [SerializeField]
        public  bool _Initialized;
        
        [HideInInspector]
        [SerializeField]
        [UFGroup("View Model Properties")]
        public  bool _Canceling;
        
        /// <summary>
        /// FormerlySerializedAs lets Unity load values saved under the older spelling of this
        /// field, so existing scenes keep their setting.
        /// </summary>
        [UFGroup("Active")]
        [SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_ActiveonlyWhenChanged")]
        [HideInInspector]
        protected bool _ActiveOnlyWhenChanged;
        
        /// <summary>
        /// Each Bind toggle defaults to true; turning one off skips that subscription in Bind, so
        /// the matching handler override never runs.
        /// </summary>
        [HideInInspector]
        [UFToggleGroup("Active")]
        public  bool _BindActive = true;
        
        [HideInInspector]
        [UFToggleGroup("CloseSection")]
        public  bool _BindCloseSection = true;
        
        [HideInInspector]
        [UFToggleGroup("OpenSection")]
        public  bool _BindOpenSection = true;
        
        [HideInInspector]
        [UFToggleGroup("NextPart")]
        public  bool _BindNextPart = true;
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
                return typeof(TutorialSectionViewModel);
            }
        }
        
        /// <summary>
        /// Gives null before a model is bound; another model type throws on the cast.
        /// </summary>
        public TutorialSectionViewModel TutorialSection
        {
            get
            {
                return ((TutorialSectionViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            TutorialSectionViewModel casted = ((TutorialSectionViewModel)(model));
            casted.ControlOverride = _ControlOverride;
            casted.SectionID = _SectionID;
			// Null when no mask view is set, and also when that view's model is not a
			// TutorialBlockMaskViewModel, because the as-cast yields null instead of throwing.
			casted.Mask = _Mask != null? (uFrame.MVVM.Services.ViewService.FetchViewModel(_Mask) as TutorialBlockMaskViewModel) : null;
            casted.Active = _Active;
            casted.PartIndex = _PartIndex;
            casted.OpenMaskOnStart = _OpenMaskOnStart;
            casted.Initialized = _Initialized;
            casted.Canceling = _Canceling;
        }
        
        public override void Bind()
        {
            base.Bind();
            if (_BindActive)
            {
                // The third argument is the serialized _ActiveOnlyWhenChanged flag, passed
                // straight through to the property binding.
                this.BindProperty(TutorialSection.ActiveProperty, ActiveChanged, _ActiveOnlyWhenChanged);
            }
            if (_BindCloseSection)
            {
                this.BindCommandExecuted(TutorialSection.CloseSection, CloseSectionExecuted);
            }
            if (_BindOpenSection)
            {
                this.BindCommandExecuted(TutorialSection.OpenSection, OpenSectionExecuted);
            }
            if (_BindNextPart)
            {
                this.BindCommandExecuted(TutorialSection.NextPart, NextPartExecuted);
            }
        }
        
        /// <summary>
        /// The empty hooks that follow are for subclasses to override, to respond when Active
        /// changes or a bound command runs.
        /// </summary>
        public virtual void ActiveChanged(bool arg1)
        {
        }
        
        public virtual void CloseSectionExecuted(CloseSectionCommand command)
        {
        }
        
        public virtual void OpenSectionExecuted(OpenSectionCommand command)
        {
        }
        
        public virtual void NextPartExecuted(NextPartCommand command)
        {
        }
        
        /// <summary>
        /// NextPart, OpenSection and CloseSection are raised here and can also be handled by this
        /// view. SkipSection and CancelSection are only raised, because Bind subscribes to neither.
        /// </summary>
        public virtual void ExecuteNextPart()
        {
            TutorialSection.NextPart.OnNext(new NextPartCommand()
            {
                Sender = TutorialSection,
            });
        }
        
        public virtual void ExecuteOpenSection()
        {
            TutorialSection.OpenSection.OnNext(new OpenSectionCommand()
            {
                Sender = TutorialSection,
            });
        }
        
        public virtual void ExecuteCloseSection()
        {
            TutorialSection.CloseSection.OnNext(new CloseSectionCommand()
            {
                Sender = TutorialSection,
            });
        }
        
        public virtual void ExecuteSkipSection()
        {
            TutorialSection.SkipSection.OnNext(new SkipSectionCommand()
            {
                Sender = TutorialSection,
            });
        }
        
        public virtual void ExecuteCancelSection()
        {
            TutorialSection.CancelSection.OnNext(new CancelSectionCommand()
            {
                Sender = TutorialSection,
            });
        }

        #region Command Handlers (Exposed to Sub-Class)
        
        public virtual void ExecuteNextPart(NextPartCommand command)
        {
            // Each overload forwards the caller's command after replacing its Sender, so any extra
            // fields it carries reach the handlers.
            command.Sender = TutorialSection;
            TutorialSection.NextPart.OnNext(command);
        }
        
        public virtual void ExecuteOpenSection(OpenSectionCommand command)
        {
            command.Sender = TutorialSection;
            TutorialSection.OpenSection.OnNext(command);
        }
        
        public virtual void ExecuteCloseSection(CloseSectionCommand command)
        {
            command.Sender = TutorialSection;
            TutorialSection.CloseSection.OnNext(command);
        }
        
        public virtual void ExecuteSkipSection(SkipSectionCommand command)
        {
            command.Sender = TutorialSection;
            TutorialSection.SkipSection.OnNext(command);
        }
        
        public virtual void ExecuteCancelSection(CancelSectionCommand command)
        {
            command.Sender = TutorialSection;
            TutorialSection.CancelSection.OnNext(command);
        }

        #endregion
    }
}
