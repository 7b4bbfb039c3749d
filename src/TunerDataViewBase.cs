/*
 * Connects a Unity view component to a TunerDataViewModel. When the model is initialized, the
 * names, car, URL and card prefab set on the component are copied into it. Bind then hooks the
 * empty, overridable change handlers to four of those properties; each hook has its own on/off
 * toggle and its own only-when-changed flag. ExecuteShowMoreInfo publishes a command, with the
 * model set as its sender, on the model's ShowMoreInfo stream.
 */
namespace Draterex
{
    using System;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Bindings;
    
    
    public class TunerDataViewBase : ViewBase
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
        /// Copied into the model like the other strings, but it has no bind toggle or change
        /// handler, so the view never hears of later CardPrefab changes.
        /// </summary>
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _CardPrefab;
        
        /// <summary>
        /// Passed as the third argument of the CarName BindProperty call. FormerlySerializedAs lets
        /// values saved under the name in the attribute still load into this field.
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
        /// Unity serializes public fields without SerializeField. The true default means each
        /// property is bound unless its toggle is cleared.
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
        
        public override Type ViewModelType
        {
            get
            {
                return typeof(TunerDataViewModel);
            }
        }
        
        /// <summary>
        /// Typed view of ViewModelObject. The explicit cast throws InvalidCastException if a model
        /// of another type is attached, and returns null when none is.
        /// </summary>
        public TunerDataViewModel TunerData
        {
            get
            {
                return ((TunerDataViewModel)(ViewModelObject));
            }
        }
        
        /// <summary>
        /// Base initialization runs first. The five assignments then overwrite whatever the model
        /// held with the component's serialized values.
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
        /// Base binding comes first. Each property is then bound only if its toggle is set, in the
        /// order CarName, FirstName, Surname, URL.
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
        /// Empty by default; a subclass overrides this and the three handlers below to react to
        /// changes.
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
        /// Builds a new command, sets this view's model as its sender and pushes it through OnNext
        /// on the model's ShowMoreInfo stream.
        /// </summary>
        public virtual void ExecuteShowMoreInfo()
        {
            var command = new ShowMoreInfoCommand();
            command.Sender = this.TunerData;
            this.TunerData.ShowMoreInfo.OnNext(command);
        }
        
        /// <summary>
        /// Overload for a command the caller has already built; any Sender it carried is replaced
        /// with this view's model.
        /// </summary>
        public virtual void ExecuteShowMoreInfo(ShowMoreInfoCommand command)
        {
            command.Sender = this.TunerData;
            this.TunerData.ShowMoreInfo.OnNext(command);
        }
    }
}
