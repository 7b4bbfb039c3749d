/*
 * Unity view for a track record. The time and track name set in the inspector are copied into the
 * view model when it is initialized, and Bind then subscribes TimeChanged and TrackNameChanged to
 * the model's properties. The hidden fields let each subscription be switched off or set to fire
 * only on changes. The two change hooks are empty, for subclasses to fill.
 */
namespace Draterex
{
    using System;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Bindings;
    
    
    /// <summary>
    /// View over a TrackRecordViewModel, reached through the TrackRecord property: a race name and
    /// its record time.
    /// </summary>
    public class TrackRecordViewBase : ViewBase
    {
        
        /// <summary>
        /// These start values are pushed into the view model by InitializeViewModel, overwriting
        /// whatever it held.
        /// </summary>
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public float _Time;
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _TrackName;
        
        /// <summary>
        /// Passed to BindProperty as the only-when-changed flag. FormerlySerializedAs reads values
        /// that were saved under the older field name.
        /// </summary>
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_TimeonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("Time")]
        protected bool _TimeOnlyWhenChanged;
        
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_TrackNameonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("TrackName")]
        protected bool _TrackNameOnlyWhenChanged;
        
        /// <summary>
        /// When this is false, Bind skips that property and its Changed hook is never called.
        /// </summary>
        [UFToggleGroup("Time")]
        [UnityEngine.HideInInspector()]
        public bool _BindTime = true;
        
        [UFToggleGroup("TrackName")]
        [UnityEngine.HideInInspector()]
        public bool _BindTrackName = true;
        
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
                return typeof(TrackRecordViewModel);
            }
        }
        
        public TrackRecordViewModel TrackRecord
        {
            get
            {
                return ((TrackRecordViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            var trackRecord = ((TrackRecordViewModel)(model));
            // Both values are copied unconditionally, even when the matching _Bind flag is false.
            trackRecord.Time = this._Time;
            trackRecord.TrackName = this._TrackName;
        }
        
        public override void Bind()
        {
            base.Bind();
            if (this._BindTime)
            {
                // The hooks receive the new value; for example, setting Time to 62.5 on the model
                // calls TimeChanged(62.5).
                this.BindProperty(this.TrackRecord.TimeProperty, this.TimeChanged, this._TimeOnlyWhenChanged);
            }
            if (this._BindTrackName)
            {
                this.BindProperty(this.TrackRecord.TrackNameProperty, this.TrackNameChanged, this._TrackNameOnlyWhenChanged);
            }
        }
        
        public virtual void TimeChanged(float arg1)
        {
        }
        
        public virtual void TrackNameChanged(string arg1)
        {
        }
    }
}
