/*
 * Connects a tutorial block mask view to its view model. Position, height and width serialized
 * with the view seed the view model in InitializeViewModel. Bind then subscribes each property and
 * each fade command to an overridable hook, skipping any whose _Bind toggle is off. The Execute
 * methods go the other way and push a fade command into the view model's signal, with the mask set
 * as its sender. The hooks are empty, so a subclass supplies the actual layout and animation.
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
    /// <summary>
    /// Base view for the block mask. It copies Position, Height and Width into the view model and
    /// binds them and the MaskFadeIn and MaskFadeOut commands to virtual hooks.
    /// </summary>
    public class TutorialBlockMaskViewBase : uFrame.MVVM.ViewBase
    {
        
        /// <summary>
        /// Start values for the view model, stored with the view and copied into the model by
        /// InitializeViewModel.
        /// </summary>
        [UFGroup("View Model Properties")]
        [SerializeField]
        [HideInInspector]
        public  Vector2 _Position;
        
        [UFGroup("View Model Properties")]
        [SerializeField]
        [HideInInspector]
        public  float _Height;
        
        [UFGroup("View Model Properties")]
        [SerializeField]
        [HideInInspector]
        public  float _Width;
        
        /// <summary>
        /// Passed as the last argument of BindProperty for the matching property; it stays false
        /// unless set in the serialized view.
        /// </summary>
        [UFGroup("Position")]
        [SerializeField]
        [HideInInspector]
        protected bool _PositionOnlyWhenChanged;
        
        [UFGroup("Height")]
        [SerializeField]
        [HideInInspector]
        protected bool _HeightOnlyWhenChanged;
        
        [UFGroup("Width")]
        [SerializeField]
        [HideInInspector]
        protected bool _WidthOnlyWhenChanged;
        
        /// <summary>
        /// Checked once in Bind: when false, the property or command is not subscribed and its hook
        /// is never called for this view.
        /// </summary>
        [HideInInspector]
        [UFToggleGroup("Position")]
        public  bool _BindPosition = true;
        
        [HideInInspector]
        [UFToggleGroup("Height")]
        public  bool _BindHeight = true;
        
        [HideInInspector]
        [UFToggleGroup("Width")]
        public  bool _BindWidth = true;
        
        [HideInInspector]
        [UFToggleGroup("MaskFadeIn")]
        public  bool _BindMaskFadeIn = true;
        
        [HideInInspector]
        [UFToggleGroup("MaskFadeOut")]
        public  bool _BindMaskFadeOut = true;
        /// <summary>
        /// Returns the base value unchanged.
        /// </summary>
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
                return typeof(TutorialBlockMaskViewModel);
            }
        }
        
        public TutorialBlockMaskViewModel TutorialBlockMask
        {
            get
            {
                // Casts ViewModelObject on every access and throws InvalidCastException if the
                // attached model is of another type.
                return ((TutorialBlockMaskViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            // Base first, then the serialized fields overwrite Position, Height and Width; for
            // example, a _Width of 200 gives the model a Width of 200.
            base.InitializeViewModel(model);
            TutorialBlockMaskViewModel casted = ((TutorialBlockMaskViewModel)(model));
            casted.Position = _Position;
            casted.Height = _Height;
            casted.Width = _Width;
        }
        
        public override void Bind()
        {
            base.Bind();
            if (_BindPosition)
            {
                this.BindProperty(TutorialBlockMask.PositionProperty, PositionChanged, _PositionOnlyWhenChanged);
            }
            if (_BindHeight)
            {
                this.BindProperty(TutorialBlockMask.HeightProperty, HeightChanged, _HeightOnlyWhenChanged);
            }
            if (_BindWidth)
            {
                this.BindProperty(TutorialBlockMask.WidthProperty, WidthChanged, _WidthOnlyWhenChanged);
            }
            if (_BindMaskFadeIn)
            {
                // Subscribes MaskFadeInExecuted to the view model's MaskFadeIn signal, so it
                // reacts to fades raised by the Execute methods below as well as by other code.
                this.BindCommandExecuted(TutorialBlockMask.MaskFadeIn, MaskFadeInExecuted);
            }
            if (_BindMaskFadeOut)
            {
                this.BindCommandExecuted(TutorialBlockMask.MaskFadeOut, MaskFadeOutExecuted);
            }
        }
        
        /// <summary>
        /// Empty hooks, so they do nothing unless a subclass overrides them.
        /// </summary>
        public virtual void PositionChanged(Vector2 arg1)
        {
        }
        
        public virtual void HeightChanged(float arg1)
        {
        }
        
        public virtual void WidthChanged(float arg1)
        {
        }
        
        public virtual void MaskFadeInExecuted(MaskFadeInCommand command)
        {
        }
        
        public virtual void MaskFadeOutExecuted(MaskFadeOutCommand command)
        {
        }
        
        public virtual void ExecuteMaskFadeIn()
        {
            // A fresh command carries the mask as Sender, so the controller's MaskFadeInHandler
            // can cast it back to the mask.
            TutorialBlockMask.MaskFadeIn.OnNext(new MaskFadeInCommand()
            {
                Sender = TutorialBlockMask,
            });
        }
        
        public virtual void ExecuteMaskFadeOut()
        {
            TutorialBlockMask.MaskFadeOut.OnNext(new MaskFadeOutCommand()
            {
                Sender = TutorialBlockMask,
            });
        }

        #region Command Handlers (Exposed to Sub-Class)
        
        public virtual void ExecuteMaskFadeIn(MaskFadeInCommand command)
        {
            // Overwrites any Sender the caller set, so the command always names this view's mask;
            // the caller's command object itself is pushed, not a copy.
            command.Sender = TutorialBlockMask;
            TutorialBlockMask.MaskFadeIn.OnNext(command);
        }
        
        public virtual void ExecuteMaskFadeOut(MaskFadeOutCommand command)
        {
            // Same as above for the fade-out signal.
            command.Sender = TutorialBlockMask;
            TutorialBlockMask.MaskFadeOut.OnNext(command);
        }

        #endregion
    }
}
