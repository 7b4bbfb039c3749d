/*
 * Connects a Unity view to a TunerRaceViewModel. The four serialized strings are copied into the
 * model when it is initialized. Bind then hooks overridable handlers for TunerName, TunerPicture
 * and TunerCar, each under its own toggle and only-when-changed flag. ExecuteSelectRace publishes
 * a SelectRaceCommand, with the model set as sender, on the model's SelectRace stream.
 */
namespace Draterex
{
    using System;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Bindings;
    
    
    public class TunerRaceViewBase : ViewBase
    {
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _TunerName;
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _TunerPicture;
        
        /// <summary>
        /// Copied to the model in InitializeViewModel, but unlike the other three strings it has no
        /// toggle, flag or change handler, so this view does not observe it afterwards.
        /// </summary>
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _TunerData;
        
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        public string _TunerCar;
        
        /// <summary>
        /// Passed to BindProperty with the TunerName handler. FormerlySerializedAs lets values
        /// saved under the attribute's name load into this field.
        /// </summary>
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_TunerNameonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("TunerName")]
        protected bool _TunerNameOnlyWhenChanged;
        
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_TunerPictureonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("TunerPicture")]
        protected bool _TunerPictureOnlyWhenChanged;
        
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_TunerCaronlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [UFGroup("TunerCar")]
        protected bool _TunerCarOnlyWhenChanged;
        
        /// <summary>
        /// Public, hence serialized by Unity. Defaults to true so TunerName is bound unless turned
        /// off.
        /// </summary>
        [UFToggleGroup("TunerName")]
        [UnityEngine.HideInInspector()]
        public bool _BindTunerName = true;
        
        [UFToggleGroup("TunerPicture")]
        [UnityEngine.HideInInspector()]
        public bool _BindTunerPicture = true;
        
        [UFToggleGroup("TunerCar")]
        [UnityEngine.HideInInspector()]
        public bool _BindTunerCar = true;
        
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
                return typeof(TunerRaceViewModel);
            }
        }
        
        /// <summary>
        /// Explicit cast of ViewModelObject: another model type throws InvalidCastException, and a
        /// missing model yields null.
        /// </summary>
        public TunerRaceViewModel TunerRace
        {
            get
            {
                return ((TunerRaceViewModel)(ViewModelObject));
            }
        }
        
        /// <summary>
        /// After base initialization, all four component strings, TunerData included, overwrite the
        /// model's current values.
        /// </summary>
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            var tunerRace = ((TunerRaceViewModel)(model));
            tunerRace.TunerName = this._TunerName;
            tunerRace.TunerPicture = this._TunerPicture;
            tunerRace.TunerData = this._TunerData;
            tunerRace.TunerCar = this._TunerCar;
        }
        
        /// <summary>
        /// Base binding first, then TunerName, TunerPicture and TunerCar, each only if its toggle
        /// is true.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            if (this._BindTunerName)
            {
                this.BindProperty(this.TunerRace.TunerNameProperty, this.TunerNameChanged, this._TunerNameOnlyWhenChanged);
            }
            if (this._BindTunerPicture)
            {
                this.BindProperty(this.TunerRace.TunerPictureProperty, this.TunerPictureChanged, this._TunerPictureOnlyWhenChanged);
            }
            if (this._BindTunerCar)
            {
                this.BindProperty(this.TunerRace.TunerCarProperty, this.TunerCarChanged, this._TunerCarOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// Empty default; override this, TunerPictureChanged or TunerCarChanged to react to
        /// changes.
        /// </summary>
        public virtual void TunerNameChanged(string arg1)
        {
        }
        
        public virtual void TunerPictureChanged(string arg1)
        {
        }
        
        public virtual void TunerCarChanged(string arg1)
        {
        }
        
        /// <summary>
        /// Creates a command, sets this view's model as sender and pushes it with OnNext into
        /// SelectRace.
        /// </summary>
        public virtual void ExecuteSelectRace()
        {
            var command = new SelectRaceCommand();
            command.Sender = this.TunerRace;
            this.TunerRace.SelectRace.OnNext(command);
        }
        
        /// <summary>
        /// Accepts a prepared command but always replaces its Sender with this view's model before
        /// publishing.
        /// </summary>
        public virtual void ExecuteSelectRace(SelectRaceCommand command)
        {
            command.Sender = this.TunerRace;
            this.TunerRace.SelectRace.OnNext(command);
        }
    }
}
