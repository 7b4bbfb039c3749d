/*
 * Binds a Unity view component to a TunerDataViewModel, the same model type and members used by
 * TunerDataViewBase. InitializeViewModel copies the five serialized strings into the model. Bind
 * subscribes the overridable handlers for CarName, FirstName, Surname and URL, each gated by its
 * toggle and paired with its only-when-changed flag. ExecuteShowMoreInfo sends a
 * ShowMoreInfoCommand, with the model as its sender, through the model's ShowMoreInfo stream.
 */
namespace Draterex
{
    using System;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Bindings;
    
    
    public class TunerExtraDataViewBase : ViewBase
    {
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _FirstName;
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _Surname;
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _CarName;
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _URL;
        
        /// <summary>
        /// The only copied string without a toggle, flag or handler: it reaches the model once, at
        /// initialization, and later changes go unobserved here.
        /// </summary>
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _CardPrefab;
        
        /// <summary>
        /// Given to BindProperty together with the CarName handler. FormerlySerializedAs keeps data
        /// stored under the attribute's name loading into this field.
        /// </summary>
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_CarNameonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("CarName")]
        protected bool _CarNameOnlyWhenChanged;
        
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_FirstNameonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("FirstName")]
        protected bool _FirstNameOnlyWhenChanged;
        
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_SurnameonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("Surname")]
        protected bool _SurnameOnlyWhenChanged;
        
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_URLonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("URL")]
        protected bool _URLOnlyWhenChanged;
        
        /// <summary>
        /// Public fields are serialized by Unity. Clearing this leaves CarName unbound while the
        /// other properties keep their own settings.
        /// </summary>
        [UFToggleGroup("CarName")]
        [UnityEngine.HideInInspector()]
        public bool _BindCarName = true;
        
        [UFToggleGroup("FirstName")]
        [UnityEngine.HideInInspector()]
        public bool _BindFirstName = true;
        
        [UFToggleGroup("Surname")]
        [UnityEngine.HideInInspector()]
        public bool _BindSurname = true;
        
        [UFToggleGroup("URL")]
        [UnityEngine.HideInInspector()]
        public bool _BindURL = true;
        
        public override System.String DefaultIdentifier
        {
            get
            {
                return base.DefaultIdentifier;
            }
        }
        
        /// <summary>
        /// Reports TunerDataViewModel, so TunerData below casts to that type.
        /// </summary>
        public override Type ViewModelType
        {
            get
            {
                return typeof(TunerDataViewModel);
            }
        }
        
        /// <summary>
        /// Explicit cast of ViewModelObject: a model of another type throws InvalidCastException,
        /// and no model gives null.
        /// </summary>
        public TunerDataViewModel TunerData
        {
            get
            {
                return ((TunerDataViewModel)(ViewModelObject));
            }
        }
        
        /// <summary>
        /// The base call comes before the copies, so these component values replace any the model
        /// already held.
        /// </summary>
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            var tunerData = ((TunerDataViewModel)(model));
            tunerData.FirstName = this._FirstName;
            tunerData.Surname = this._Surname;
            tunerData.CarName = this._CarName;
            tunerData.URL = this._URL;
            tunerData.CardPrefab = this._CardPrefab;
        }
        
        /// <summary>
        /// Calls base.Bind before binding, then binds only the properties whose toggles are true,
        /// in order CarName, FirstName, Surname, URL.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            if (this._BindCarName)
            {
                this.BindProperty(this.TunerData.CarNameProperty, this.CarNameChanged, this._CarNameOnlyWhenChanged);
            }
            if (this._BindFirstName)
            {
                this.BindProperty(this.TunerData.FirstNameProperty, this.FirstNameChanged, this._FirstNameOnlyWhenChanged);
            }
            if (this._BindSurname)
            {
                this.BindProperty(this.TunerData.SurnameProperty, this.SurnameChanged, this._SurnameOnlyWhenChanged);
            }
            if (this._BindURL)
            {
                this.BindProperty(this.TunerData.URLProperty, this.URLChanged, this._URLOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// No-op unless overridden; the same holds for the FirstName, Surname and URL handlers.
        /// </summary>
        public virtual void CarNameChanged(string arg1)
        {
        }
        
        public virtual void FirstNameChanged(string arg1)
        {
        }
        
        public virtual void SurnameChanged(string arg1)
        {
        }
        
        public virtual void URLChanged(string arg1)
        {
        }
        
        /// <summary>
        /// A new command gets this view's model as sender and is handed to ShowMoreInfo through
        /// OnNext.
        /// </summary>
        public virtual void ExecuteShowMoreInfo()
        {
            var command = new ShowMoreInfoCommand();
            command.Sender = this.TunerData;
            this.TunerData.ShowMoreInfo.OnNext(command);
        }
        
        /// <summary>
        /// The caller supplies the command, but its Sender is always overwritten with this view's
        /// model before it is published.
        /// </summary>
        public virtual void ExecuteShowMoreInfo(ShowMoreInfoCommand command)
        {
            command.Sender = this.TunerData;
            this.TunerData.ShowMoreInfo.OnNext(command);
        }
    }
}
