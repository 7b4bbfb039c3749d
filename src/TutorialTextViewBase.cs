/*
 * Base view for a tutorial text part. CloseTextOnDisable and Text are copied into the view model
 * on initialization. When its toggle is on, Bind routes the model's Text property to the
 * overridable TextChanged.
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
    public class TutorialTextViewBase : TutorialPartView
    {
        
        [HideInInspector]
        [UFGroup("View Model Properties")]
        [SerializeField]
        public  bool _CloseTextOnDisable;
        
        [UFGroup("View Model Properties")]
        [SerializeField]
        [HideInInspector]
        public  string _Text;
        
        /// <summary>
        /// Forwarded to BindProperty as its only-when-changed argument; FormerlySerializedAs keeps
        /// values saved under the older field name.
        /// </summary>
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_TextonlyWhenChanged")]
        [HideInInspector]
        [SerializeField]
        [UFGroup("Text")]
        protected bool _TextOnlyWhenChanged;
        
        [UFToggleGroup("Text")]
        [HideInInspector]
        public  bool _BindText = true;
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
                return typeof(TutorialTextViewModel);
            }
        }
        
        public TutorialTextViewModel TutorialText
        {
            get
            {
                return ((TutorialTextViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            TutorialTextViewModel casted = ((TutorialTextViewModel)(model));
            casted.CloseTextOnDisable = _CloseTextOnDisable;
            // The inspector text becomes the model's starting Text each time a model is
            // initialized.
            casted.Text = _Text;
        }
        
        public override void Bind()
        {
            base.Bind();
            // With _BindText off, no subscription is made and TextChanged never runs.
            if (_BindText)
            {
                this.BindProperty(TutorialText.TextProperty, TextChanged, _TextOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// Empty hook for subclasses; it receives the model's Text value whenever the binding
        /// fires.
        /// </summary>
        public virtual void TextChanged(string arg1)
        {
        }
    }
}
