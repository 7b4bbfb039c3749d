/*
 * Connects a Unity component to a rewarded link button view model in two steps.
 * InitializeViewModel pushes the serialized URL, Rewarded and Tag field values into a fresh model.
 * Bind then subscribes the three change hooks, each one only when its _Bind flag is set, and
 * passes its OnlyWhenChanged flag through to BindProperty. The hooks are empty here, so subclasses
 * override them to update the visible button.
 */
namespace Draterex
{
    using System;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Bindings;
    
    
    /// <summary>
    /// View over a RewardedLinkButtonViewModel, reached through the RewardedLinkButton property.
    /// URL and Tag are not saved with the model, so the inspector values are their source.
    /// </summary>
    public class RewardedLinkButtonViewBase : ViewBase
    {
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _URL;
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public bool _Rewarded;
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _Tag;
        
        /// <summary>
        /// FormerlySerializedAs makes Unity also read values stored under the name
        /// _URLonlyWhenChanged, so scenes saved with that name keep their setting; the two fields
        /// below do the same for their own names.
        /// </summary>
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_URLonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("URL")]
        protected bool _URLOnlyWhenChanged;
        
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_RewardedonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("Rewarded")]
        protected bool _RewardedOnlyWhenChanged;
        
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_TagonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("Tag")]
        protected bool _TagOnlyWhenChanged;
        
        /// <summary>
        /// Defaults to true, so the URL hook is bound unless it is switched off in the inspector.
        /// </summary>
        [UFToggleGroup("URL")]
        [UnityEngine.HideInInspector()]
        public bool _BindURL = true;
        
        [UFToggleGroup("Rewarded")]
        [UnityEngine.HideInInspector()]
        public bool _BindRewarded = true;
        
        [UFToggleGroup("Tag")]
        [UnityEngine.HideInInspector()]
        public bool _BindTag = true;
        
        public override System.String DefaultIdentifier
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
                return typeof(RewardedLinkButtonViewModel);
            }
        }
        
        public RewardedLinkButtonViewModel RewardedLinkButton
        {
            get
            {
                // Casts the bound model; it throws when ViewModelObject holds another type and
                // gives null while none is set.
                return ((RewardedLinkButtonViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            var rewardedLinkButton = ((RewardedLinkButtonViewModel)(model));
            // Runs after base.InitializeViewModel, so these serialized values replace anything the
            // base step set on the three fields.
            rewardedLinkButton.URL = this._URL;
            rewardedLinkButton.Rewarded = this._Rewarded;
            rewardedLinkButton.Tag = this._Tag;
        }
        
        public override void Bind()
        {
            base.Bind();
            if (this._BindURL)
            {
                // Rewarded and Tag below follow the same pattern; a cleared _Bind flag means that
                // hook is never subscribed, though the field value was still copied into the
                // model.
                this.BindProperty(this.RewardedLinkButton.URLProperty, this.URLChanged, this._URLOnlyWhenChanged);
            }
            if (this._BindRewarded)
            {
                this.BindProperty(this.RewardedLinkButton.RewardedProperty, this.RewardedChanged, this._RewardedOnlyWhenChanged);
            }
            if (this._BindTag)
            {
                this.BindProperty(this.RewardedLinkButton.TagProperty, this.TagChanged, this._TagOnlyWhenChanged);
            }
        }
        
        public virtual void URLChanged(string arg1)
        {
        }
        
        public virtual void RewardedChanged(bool arg1)
        {
        }
        
        public virtual void TagChanged(string arg1)
        {
        }
    }
}
