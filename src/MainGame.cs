using System;
using System.Collections.Generic;
using UnityEngine;
using uFrame.Kernel;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;

namespace Draterex
{
    #region Core

    /// <summary>
    /// View model for one tuner card. Only base state goes through Read and Write, so the names,
    /// URL, card prefab and both collections are not saved or restored by this class.
    /// </summary>
    public class TunerDataViewModelBase : ViewModel
    {
        public TunerDataViewModelBase(uFrame.Kernel.IEventAggregator aggregator)
            : base(aggregator) {
        }
        private P<string> _FirstNameProperty;
        
        private P<string> _SurnameProperty;
        
        private P<string> _CarNameProperty;
        
        private P<string> _URLProperty;
        
        private P<string> _CardPrefabProperty;
        
        private ModelCollection<int> _CarStats;
        
        private ModelCollection<string> _ExtraInfo;
        
        private Signal<ShowMoreInfoCommand> _ShowMoreInfo;

        public virtual P<string> FirstNameProperty {
            get { return _FirstNameProperty; }
            set { _FirstNameProperty = value; }
        }
        
        public virtual P<string> SurnameProperty {
            get { return _SurnameProperty; }
            set { _SurnameProperty = value; }
        }
        
        public virtual P<string> CarNameProperty {
            get { return _CarNameProperty; }
            set { _CarNameProperty = value; }
        }
        
        public virtual P<string> URLProperty {
            get { return _URLProperty; }
            set { _URLProperty = value; }
        }
        
        public virtual P<string> CardPrefabProperty {
            get { return _CardPrefabProperty; }
            set { _CardPrefabProperty = value; }
        }
        
        public virtual string FirstName
        {
            get { return FirstNameProperty.Value; }
            set
            {
                FirstNameProperty.Value = value;
            }
        }
        
        public virtual string Surname
        {
            get { return SurnameProperty.Value; }
            set
            {
                SurnameProperty.Value = value;
            }
        }
        
        public virtual string CarName
        {
            get { return CarNameProperty.Value; }
            set
            {
                CarNameProperty.Value = value;
            }
        }
        
        public virtual string URL
        {
            get { return URLProperty.Value; }
            set
            {
                URLProperty.Value = value;
            }
        }
        
        public virtual string CardPrefab
        {
            get { return CardPrefabProperty.Value; }
            set
            {
                CardPrefabProperty.Value = value;
            }
        }
        
        public virtual ModelCollection<int> CarStats {
            get { return _CarStats; }
            set { _CarStats = value; }
        }
        
        public virtual ModelCollection<string> ExtraInfo {
            get { return _ExtraInfo; }
            set { _ExtraInfo = value; }
        }
        
        public virtual Signal<ShowMoreInfoCommand> ShowMoreInfo {
            get { return _ShowMoreInfo; }
            set { _ShowMoreInfo = value; }
        }

        /// <summary>
        /// This method can be used to bind to the view model's properties and signals.
        /// </summary>
        public override void Bind()
        {
            // Every property, both collections and the signal are null until this runs. Using
            // FirstName, CarStats, ExecuteShowMoreInfo or any other accessor before Bind throws a
            // NullReferenceException. Calling Bind a second time replaces every instance and
            // leaves existing subscribers attached to the old ones. ShowMoreInfo is assigned
            // through its virtual setter, so an override of that setter runs here; the other
            // members are assigned straight to their fields.
            base.Bind();
            // Initialize the ShowMoreInfo signal
            this.ShowMoreInfo = new Signal<ShowMoreInfoCommand>(this);
            // Initialize the FirstName property
            this._FirstNameProperty = new P<string>(this, "FirstName");
            // Initialize the Surname property
            this._SurnameProperty = new P<string>(this, "Surname");
            // Initialize the CarName property
            this._CarNameProperty = new P<string>(this, "CarName");
            // Initialize the URL property
            this._URLProperty = new P<string>(this, "URL");
            // Initialize the CardPrefab property
            this._CardPrefabProperty = new P<string>(this, "CardPrefab");
            // Initialize the CarStats collection
            this._CarStats = new ModelCollection<int>(this, "CarStats");
            // Initialize the ExtraInfo collection
            this._ExtraInfo = new ModelCollection<string>(this, "ExtraInfo");
        }

        /// <summary>
        /// Each call sends a new command with no argument and no Sender set. It throws before Bind
        /// because the signal does not exist yet.
        /// </summary>
        public virtual void ExecuteShowMoreInfo() {
            // Fire the ShowMoreInfo Signal with a new command instance
            ShowMoreInfo.OnNext(new ShowMoreInfoCommand());
        }

        /// <summary>
        /// Read from serializer. This is used when loading from json/memento
        /// </summary>
        /// <param name="stream">The serialization stream to read from</param>
        public override void Read(ISerializerStream stream)
        {
            // Updates from stream
            base.Read(stream);
        }
        
        /// <summary>
        /// Write to serializer. This is used when saving to json/caching to memento
        /// </summary>
        /// <param name="stream">The serialization stream to write to</param>
        public override void Write(ISerializerStream stream)
        {
            // Updates to stream
            base.Write(stream);
        }

        /// <summary>
        /// Get's the command infoes. This shouldn't be called directly but is used by uFrame to generate code
        /// </summary>
        /// <param name="list"></param>
        protected override void FillCommands (System.Collections.Generic.List<uFrame.MVVM.ViewModelCommandInfo> list)
        {
            // Initialize Commands
            base.FillCommands(list);
            // ShowMoreInfo Command
            list.Add(new ViewModelCommandInfo("ShowMoreInfo", this.ShowMoreInfo) {ParameterType = typeof(void)});
        }



        /// <summary>
        /// Get's the property infoes. This shouldn't be called directly but is used by uFrame to generate code
        /// </summary>
        /// <param name="list"></param>
        protected override void FillProperties (System.Collections.Generic.List<uFrame.MVVM.ViewModelPropertyInfo> list)
        {
            // The entries read the backing fields directly, so this must run after Bind or it
            // registers null members. CarStats and ExtraInfo are the only entries with the second
            // flag set. A new collection should be registered the same way, and a new plain
            // property with all flags false.
            base.FillProperties(list);
            // FirstName
            list.Add(new ViewModelPropertyInfo(this._FirstNameProperty, false, false, false, false));
            // Surname
            list.Add(new ViewModelPropertyInfo(this._SurnameProperty, false, false, false, false));
            // CarName
            list.Add(new ViewModelPropertyInfo(this._CarNameProperty, false, false, false, false));
            // URL
            list.Add(new ViewModelPropertyInfo(this._URLProperty, false, false, false, false));
            // CardPrefab
            list.Add(new ViewModelPropertyInfo(this._CardPrefabProperty, false, false, false, false));
            // CarStats
            list.Add(new ViewModelPropertyInfo(this._CarStats, false, true, false, false));
            // ExtraInfo
            list.Add(new ViewModelPropertyInfo(this._ExtraInfo, false, true, false, false));
        }

    }

    #endregion
    
    /// <summary>
    /// Class implementation for the TunerDataViewModel ViewModel.
    /// </summary>
    public class TunerDataViewModel : TunerDataViewModelBase
    {
        /// <summary>
        /// The constructor for the view model.
        /// </summary>
        /// <param name="aggregator">
        /// The event aggregator required for constructing your view model.
        /// </param>
        public TunerDataViewModel(uFrame.Kernel.IEventAggregator aggregator)
            : base(aggregator) {
        }
    }
    #region Core

    /// <summary>
    /// TunerProgress is the only state, and it is saved and loaded under the key "TunerProgress".
    /// </summary>
    public class TunerDataManagerViewModelBase : ViewModel
    {
        public TunerDataManagerViewModelBase(uFrame.Kernel.IEventAggregator aggregator)
            : base(aggregator) {
        }
        
        private P<int> _TunerProgressProperty;

        public virtual P<int> TunerProgressProperty {
            get { return _TunerProgressProperty; }
            set { _TunerProgressProperty = value; }
        }
        
        public virtual int TunerProgress
        {
            get { return TunerProgressProperty.Value; }
            set
            {
                TunerProgressProperty.Value = value;
            }
        }

        /// <summary>
        /// This method can be used to bind to the view model's properties and signals.
        /// </summary>
        public override void Bind()
        {
            // TunerProgress throws NullReferenceException until this has created the property.
            // Calling Bind again replaces it and leaves existing subscribers on the old instance.
            base.Bind();
            // Initialize the TunerProgress property
            this._TunerProgressProperty = new P<int>(this, "TunerProgress");
        }


        /// <summary>
        /// Read from serializer. This is used when loading from json/memento
        /// </summary>
        /// <param name="stream">The serialization stream to read from</param>
        public override void Read(ISerializerStream stream)
        {
            // Updates from stream
            base.Read(stream);
            // This key must stay equal to the one used in Write. Renaming only one side stops
            // values saved under the old key from being read back.
            this.TunerProgress = stream.DeserializeInt("TunerProgress");
        }
        
        /// <summary>
        /// Write to serializer. This is used when saving to json/caching to memento
        /// </summary>
        /// <param name="stream">The serialization stream to write to</param>
        public override void Write(ISerializerStream stream)
        {
            // Updates to stream
            base.Write(stream);
            // Pairs with the key read in Read.
            stream.SerializeInt("TunerProgress", this.TunerProgress);
        }


        /// <summary>
        /// Get's the command infoes. This shouldn't be called directly but is used by uFrame to generate code
        /// </summary>
        /// <param name="list"></param>
        protected override void FillCommands (System.Collections.Generic.List<uFrame.MVVM.ViewModelCommandInfo> list)
        {
            // Initialize Commands
            base.FillCommands(list);
        }



        /// <summary>
        /// Get's the property infoes. This shouldn't be called directly but is used by uFrame to generate code
        /// </summary>
        /// <param name="list"></param>
        protected override void FillProperties (System.Collections.Generic.List<uFrame.MVVM.ViewModelPropertyInfo> list)
        {
            // Registers the backing field directly, so it must run after Bind.
            base.FillProperties(list);
            // TunerProgress
            list.Add(new ViewModelPropertyInfo(this._TunerProgressProperty, false, false, false, false));
        }

    }

    #endregion
    
    /// <summary>
    /// Class implementation for the TunerDataManagerViewModel ViewModel.
    /// </summary>
    public class TunerDataManagerViewModel : TunerDataManagerViewModelBase
    {
        /// <summary>
        /// The constructor for the view model.
        /// </summary>
        /// <param name="aggregator">
        /// The event aggregator required for constructing your view model.
        /// </param>
        public TunerDataManagerViewModel(uFrame.Kernel.IEventAggregator aggregator)
            : base(aggregator) {
        }
    }
    #region Core

    /// <summary>
    /// Garage view model. TunerProgress here is its own property, separate from
    /// TunerDataManagerViewModelBase.TunerProgress, and nothing in this class keeps the two equal.
    /// Only TunerProgress and TunerCount are persisted; TunerName is not restored by Read.
    /// </summary>
    public class GarageDisplayViewModelBase : ViewModel
    {
        public GarageDisplayViewModelBase(uFrame.Kernel.IEventAggregator aggregator)
            : base(aggregator) {
        }
        
        private P<int> _TunerProgressProperty;
        
        private P<int> _TunerCountProperty;
        
        private P<string> _TunerNameProperty;

        public virtual P<int> TunerProgressProperty {
            get { return _TunerProgressProperty; }
            set { _TunerProgressProperty = value; }
        }
        
        public virtual P<int> TunerCountProperty {
            get { return _TunerCountProperty; }
            set { _TunerCountProperty = value; }
        }
        
        public virtual P<string> TunerNameProperty {
            get { return _TunerNameProperty; }
            set { _TunerNameProperty = value; }
        }
        
        public virtual int TunerProgress
        {
            get { return TunerProgressProperty.Value; }
            set
            {
                TunerProgressProperty.Value = value;
            }
        }
        
        public virtual int TunerCount
        {
            get { return TunerCountProperty.Value; }
            set
            {
                TunerCountProperty.Value = value;
            }
        }
        
        public virtual string TunerName
        {
            get { return TunerNameProperty.Value; }
            set
            {
                TunerNameProperty.Value = value;
            }
        }

        /// <summary>
        /// This method can be used to bind to the view model's properties and signals.
        /// </summary>
        public override void Bind()
        {
            // All three accessors throw NullReferenceException until this has created their
            // properties. Calling Bind again replaces them and leaves existing subscribers on the
            // old instances.
            base.Bind();
            // Initialize the TunerProgress property
            this._TunerProgressProperty = new P<int>(this, "TunerProgress");
            // Initialize the TunerCount property
            this._TunerCountProperty = new P<int>(this, "TunerCount");
            // Initialize the TunerName property
            this._TunerNameProperty = new P<string>(this, "TunerName");
        }


        /// <summary>
        /// Read from serializer. This is used when loading from json/memento
        /// </summary>
        /// <param name="stream">The serialization stream to read from</param>
        public override void Read(ISerializerStream stream)
        {
            // Updates from stream
            base.Read(stream);
            // Each value is read by its key, and both keys must match Write exactly.
            this.TunerProgress = stream.DeserializeInt("TunerProgress");
            this.TunerCount = stream.DeserializeInt("TunerCount");
        }
        
        /// <summary>
        /// Write to serializer. This is used when saving to json/caching to memento
        /// </summary>
        /// <param name="stream">The serialization stream to write to</param>
        public override void Write(ISerializerStream stream)
        {
            // Updates to stream
            base.Write(stream);
            // Pairs with the keys read in Read. TunerName is left out on both sides.
            stream.SerializeInt("TunerProgress", this.TunerProgress);
            stream.SerializeInt("TunerCount", this.TunerCount);
        }


        /// <summary>
        /// Get's the command infoes. This shouldn't be called directly but is used by uFrame to generate code
        /// </summary>
        /// <param name="list"></param>
        protected override void FillCommands (System.Collections.Generic.List<uFrame.MVVM.ViewModelCommandInfo> list)
        {
            // Initialize Commands
            base.FillCommands(list);
        }



        /// <summary>
        /// Get's the property infoes. This shouldn't be called directly but is used by uFrame to generate code
        /// </summary>
        /// <param name="list"></param>
        protected override void FillProperties (System.Collections.Generic.List<uFrame.MVVM.ViewModelPropertyInfo> list)
        {
            // Registers the backing fields directly, so it must run after Bind.
            base.FillProperties(list);
            // TunerProgress
            list.Add(new ViewModelPropertyInfo(this._TunerProgressProperty, false, false, false, false));
            // TunerCount
            list.Add(new ViewModelPropertyInfo(this._TunerCountProperty, false, false, false, false));
            // TunerName
            list.Add(new ViewModelPropertyInfo(this._TunerNameProperty, false, false, false, false));
        }

    }

    #endregion
    
    /// <summary>
    /// Class implementation for the GarageDisplayViewModel ViewModel.
    /// </summary>
    public class GarageDisplayViewModel : GarageDisplayViewModelBase
    {
        /// <summary>
        /// The constructor for the view model.
        /// </summary>
        /// <param name="aggregator">
        /// The event aggregator required for constructing your view model.
        /// </param>
        public GarageDisplayViewModel(uFrame.Kernel.IEventAggregator aggregator)
            : base(aggregator) {
        }
    }
    #region Core

    /// <summary>
    /// Rewarded is the only value persisted here. URL and Tag are not restored by Read and have to
    /// be set again by whoever sets up the button.
    /// </summary>
    public class RewardedLinkButtonViewModelBase : ViewModel
    {
        public RewardedLinkButtonViewModelBase(uFrame.Kernel.IEventAggregator aggregator)
            : base(aggregator) {
        }
        
        private P<string> _URLProperty;
        
        private P<bool> _RewardedProperty;
        
        private P<string> _TagProperty;

        public virtual P<string> URLProperty {
            get { return _URLProperty; }
            set { _URLProperty = value; }
        }
        
        public virtual P<bool> RewardedProperty {
            get { return _RewardedProperty; }
            set { _RewardedProperty = value; }
        }
        
        public virtual P<string> TagProperty {
            get { return _TagProperty; }
            set { _TagProperty = value; }
        }
        
        public virtual string URL
        {
            get { return URLProperty.Value; }
            set
            {
                URLProperty.Value = value;
            }
        }
        
        public virtual bool Rewarded
        {
            get { return RewardedProperty.Value; }
            set
            {
                RewardedProperty.Value = value;
            }
        }
        
        public virtual string Tag
        {
            get { return TagProperty.Value; }
            set
            {
                TagProperty.Value = value;
            }
        }

        /// <summary>
        /// This method can be used to bind to the view model's properties and signals.
        /// </summary>
        public override void Bind()
        {
            // URL, Rewarded and Tag throw NullReferenceException until this has created their
            // properties.
            base.Bind();
            // Initialize the URL property
            this._URLProperty = new P<string>(this, "URL");
            // Initialize the Rewarded property
            this._RewardedProperty = new P<bool>(this, "Rewarded");
            // Initialize the Tag property
            this._TagProperty = new P<string>(this, "Tag");
        }


        /// <summary>
        /// Read from serializer. This is used when loading from json/memento
        /// </summary>
        /// <param name="stream">The serialization stream to read from</param>
        public override void Read(ISerializerStream stream)
        {
            // Updates from stream
            base.Read(stream);
            // The key must match the one written in Write.
            this.Rewarded = stream.DeserializeBool("Rewarded");
        }
        
        /// <summary>
        /// Write to serializer. This is used when saving to json/caching to memento
        /// </summary>
        /// <param name="stream">The serialization stream to write to</param>
        public override void Write(ISerializerStream stream)
        {
            // Updates to stream
            base.Write(stream);
            // Pairs with the key read in Read. URL and Tag are not written.
            stream.SerializeBool("Rewarded", this.Rewarded);
        }


        /// <summary>
        /// Get's the command infoes. This shouldn't be called directly but is used by uFrame to generate code
        /// </summary>
        /// <param name="list"></param>
        protected override void FillCommands (System.Collections.Generic.List<uFrame.MVVM.ViewModelCommandInfo> list)
        {
            // Initialize Commands
            base.FillCommands(list);
        }



        /// <summary>
        /// Get's the property infoes. This shouldn't be called directly but is used by uFrame to generate code
        /// </summary>
        /// <param name="list"></param>
        protected override void FillProperties (System.Collections.Generic.List<uFrame.MVVM.ViewModelPropertyInfo> list)
        {
            // Registers the backing fields directly, so it must run after Bind.
            base.FillProperties(list);
            // URL
            list.Add(new ViewModelPropertyInfo(this._URLProperty, false, false, false, false));
            // Rewarded
            list.Add(new ViewModelPropertyInfo(this._RewardedProperty, false, false, false, false));
            // Tag
            list.Add(new ViewModelPropertyInfo(this._TagProperty, false, false, false, false));
        }

    }

    #endregion
    
    /// <summary>
    /// Class implementation for the RewardedLinkButtonViewModel ViewModel.
    /// </summary>
    public class RewardedLinkButtonViewModel : RewardedLinkButtonViewModelBase
    {
        /// <summary>
        /// The constructor for the view model.
        /// </summary>
        /// <param name="aggregator">
        /// The event aggregator required for constructing your view model.
        /// </param>
        public RewardedLinkButtonViewModel(uFrame.Kernel.IEventAggregator aggregator)
            : base(aggregator) {
        }
    }
    #region Core

    /// <summary>
    /// Only Time is persisted. TrackName is not restored by Read.
    /// </summary>
    public class TrackRecordViewModelBase : ViewModel
    {
        public TrackRecordViewModelBase(uFrame.Kernel.IEventAggregator aggregator)
            : base(aggregator) {
        }
        
        private P<float> _TimeProperty;
        
        private P<string> _TrackNameProperty;

        public virtual P<float> TimeProperty {
            get { return _TimeProperty; }
            set { _TimeProperty = value; }
        }
        
        public virtual P<string> TrackNameProperty {
            get { return _TrackNameProperty; }
            set { _TrackNameProperty = value; }
        }
        
        public virtual float Time
        {
            get { return TimeProperty.Value; }
            set
            {
                TimeProperty.Value = value;
            }
        }
        
        public virtual string TrackName
        {
            get { return TrackNameProperty.Value; }
            set
            {
                TrackNameProperty.Value = value;
            }
        }

        /// <summary>
        /// This method can be used to bind to the view model's properties and signals.
        /// </summary>
        public override void Bind()
        {
            // Time and TrackName throw NullReferenceException until this has created their
            // properties.
            base.Bind();
            // Initialize the Time property
            this._TimeProperty = new P<float>(this, "Time");
            // Initialize the TrackName property
            this._TrackNameProperty = new P<string>(this, "TrackName");
        }


        /// <summary>
        /// Read from serializer. This is used when loading from json/memento
        /// </summary>
        /// <param name="stream">The serialization stream to read from</param>
        public override void Read(ISerializerStream stream)
        {
            // Updates from stream
            base.Read(stream);
            // Time round-trips as a float under the key "Time", and this key must match Write.
            this.Time = stream.DeserializeFloat("Time");
        }
        
        /// <summary>
        /// Write to serializer. This is used when saving to json/caching to memento
        /// </summary>
        /// <param name="stream">The serialization stream to write to</param>
        public override void Write(ISerializerStream stream)
        {
            // Updates to stream
            base.Write(stream);
            // Pairs with the key read in Read. TrackName is not written.
            stream.SerializeFloat("Time", this.Time);
        }


        /// <summary>
        /// Get's the command infoes. This shouldn't be called directly but is used by uFrame to generate code
        /// </summary>
        /// <param name="list"></param>
        protected override void FillCommands (System.Collections.Generic.List<uFrame.MVVM.ViewModelCommandInfo> list)
        {
            // Initialize Commands
            base.FillCommands(list);
        }



        /// <summary>
        /// Get's the property infoes. This shouldn't be called directly but is used by uFrame to generate code
        /// </summary>
        /// <param name="list"></param>
        protected override void FillProperties (System.Collections.Generic.List<uFrame.MVVM.ViewModelPropertyInfo> list)
        {
            // Registers the backing fields directly, so it must run after Bind.
            base.FillProperties(list);
            // Time
            list.Add(new ViewModelPropertyInfo(this._TimeProperty, false, false, false, false));
            // TrackName
            list.Add(new ViewModelPropertyInfo(this._TrackNameProperty, false, false, false, false));
        }

    }

    #endregion
    
    /// <summary>
    /// Class implementation for the TrackRecordViewModel ViewModel.
    /// </summary>
    public class TrackRecordViewModel : TrackRecordViewModelBase
    {
        /// <summary>
        /// The constructor for the view model.
        /// </summary>
        /// <param name="aggregator">
        /// The event aggregator required for constructing your view model.
        /// </param>
        public TrackRecordViewModel(uFrame.Kernel.IEventAggregator aggregator)
            : base(aggregator) {
        }
    }
    
    #region Core

    /// <summary>
    /// Base class for the TMRCoreView ViewBase.
    /// 
    /// </summary>
    public class TMRCoreViewBase : GameCoreView
    {
        
        /// <summary>
        /// SerializeField keeps these hidden fields saved with the scene, and HideInInspector only
        /// keeps them out of Unity's default inspector. They hold starting values that
        /// InitializeViewModel copies into the view model.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        [UFGroup("View Model Properties")]
        public bool _RaceStarted;

        /// <summary>
        /// No range check happens here. SkillMeter is copied as set and is not limited to
        /// SkillMeterMax, and SkillMeterDrain may be zero or negative.
        /// </summary>
        [HideInInspector]
        [UFGroup("View Model Properties")]
        [SerializeField]
        public float _SkillMeter;
        
        [HideInInspector]
        [SerializeField]
        [UFGroup("View Model Properties")]
        public float _SkillMeterMax;
        
        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public float _SkillMeterDrain;
        
        /// <summary>
        /// The view model is fetched from this view in InitializeViewModel. If this is unset, or
        /// its view model is not a RaceViewModel, the as cast leaves Race null.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        [UFGroup("View Model Properties")]
        public ViewBase _Race;

        /// <summary>
        /// Whether or not the binding should be active in code
        /// </summary>
        [UFToggleGroup("ActivateSkill")]
        [HideInInspector]
        public bool _BindActivateSkill = true;
        /// <summary>
        /// Whether or not the binding should be active in code
        /// </summary>
        [HideInInspector]
        [UFToggleGroup("StartTheRace")]
        public bool _BindStartTheRace = true;

        /// <summary>
        /// Gets the default identifier. This is only used if NOT overriden with a custom ViewModel object.
        /// </summary>
        public override string DefaultIdentifier
        {
            // RaceResultViewBase returns this same identifier and view model type. Change both
            // together to keep the two views in step.
            get { return "TMRCore"; }
        }
        
        /// <summary>
        /// Gets the ViewModel type for this ViewBase.
        /// </summary>
        public override Type ViewModelType
        {
            get
            {
                // This must stay TMRCoreViewModel, or the casts in TMRCore and InitializeViewModel
                // throw InvalidCastException.
                return typeof (TMRCoreViewModel);
            }
        }

        /// <summary>
        /// This can be used to get the strongly type underlying view model instance when writing custom source.
        /// </summary>
        public TMRCoreViewModel TMRCore
        {
            get
            {
                // This is a hard cast, so it throws InvalidCastException if the view holds any
                // other view model type. It returns null when no view model is set, and every
                // Execute method below then throws NullReferenceException.
                return (TMRCoreViewModel)ViewModelObject;
            }
        }

        
        /// <summary>
        /// This method is called by the base view to initialize bindings from the scene to the view model
        /// </summary>
        /// <param name="model">The ViewModel instance (or ViewModel instance provided)</param>
        protected override void InitializeViewModel (uFrame.MVVM.ViewModel model)
        {
            // The base runs first. After it, the five properties are set from the inspector fields
            // unconditionally, replacing whatever the view model already held for them.
            base.InitializeViewModel(model);
            // Get the properly typed reference to the view model
            TMRCoreViewModel viewModel = (TMRCoreViewModel)model;
            // Apply property initializers
            viewModel.RaceStarted = this._RaceStarted; 
            // Apply property initializers
            viewModel.SkillMeter = this._SkillMeter; 
            // Apply property initializers
            viewModel.SkillMeterMax = this._SkillMeterMax; 
            // Apply property initializers
            viewModel.SkillMeterDrain = this._SkillMeterDrain; 
            // Apply property initializers
            viewModel.Race = (_Race != null) ? uFrame.MVVM.Services.ViewService.FetchViewModel(this._Race) as RaceViewModel : null;            
                
        }

        /// <summary>
        /// This method should be where all command bindings (command.CommandExecuted) happen on
        /// the ViewModel.
        /// </summary>
        public override void Bind ()
        {
            // Call the base implementation
            base.Bind();
            
            
            // Check the toggle for ActivateSkill
            if (_BindActivateSkill) 
            {
                // Bind the ActivateSkillExecuted handler to the ActivateSkill command
                this.BindCommandExecuted<ActivateSkillCommand>(TMRCore.ActivateSkill, ActivateSkillExecuted);
            }
            
            
            // Check the toggle for StartTheRace
            if (_BindStartTheRace) 
            {
                // Bind the StartTheRaceExecuted handler to the StartTheRace command
                this.BindCommandExecuted<StartTheRaceCommand>(TMRCore.StartTheRace, StartTheRaceExecuted);
            }
        }

        /// <summary>
        /// Executed when the ActivateSkill command body is execute.
        /// </summary>
        /// <param name="command">On every command there is a command instance argument provided.</param>
        public virtual void ActivateSkillExecuted(ActivateSkillCommand command)
        {
            
        }

        /// <summary>
        /// Executed when the StartTheRace command body is execute.
        /// </summary>
        /// <param name="command">On every command there is a command instance argument provided.</param>
        public virtual void StartTheRaceExecuted(StartTheRaceCommand command)
        {
            
        }

        /// <summary>
        /// Each parameterless Execute method builds a new command with Sender set to this view's
        /// view model and fires it on the matching TMRCore signal.
        /// </summary>
        public virtual void ExecuteFinishTheRace() {
            // Fire the FinishTheRace Signal with a new command instance
            TMRCore.FinishTheRace.OnNext(new FinishTheRaceCommand(){Sender = this.TMRCore});
        }

        public virtual void ExecuteStartTheRace() {
            // Fire the StartTheRace Signal with a new command instance
            TMRCore.StartTheRace.OnNext(new StartTheRaceCommand(){Sender = this.TMRCore});
        }

        public virtual void ExecuteOpenPreRace() {
            // Fire the OpenPreRace Signal with a new command instance
            TMRCore.OpenPreRace.OnNext(new OpenPreRaceCommand(){Sender = this.TMRCore});
        }

        public virtual void ExecuteQuitRace() {
            // Fire the QuitRace Signal with a new command instance
            TMRCore.QuitRace.OnNext(new QuitRaceCommand(){Sender = this.TMRCore});
        }



        /// <summary>
        /// Any Sender the caller put on the command is overwritten, so the command is always
        /// attributed to this view's view model. The object passed in is itself changed and then
        /// sent, not a copy.
        /// </summary>
        public virtual void ExecuteFinishTheRace(FinishTheRaceCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.FinishTheRace.OnNext(command);
        }

        /// <summary>
        /// ActivateSkill can only be fired with a command object from this view base; there is no
        /// parameterless form.
        /// </summary>
        public virtual void ExecuteActivateSkill(ActivateSkillCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.ActivateSkill.OnNext(command);
        }

        public virtual void ExecuteStartTheRace(StartTheRaceCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.StartTheRace.OnNext(command);
        }

        public virtual void ExecuteOpenPreRace(OpenPreRaceCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.OpenPreRace.OnNext(command);
        }

        public virtual void ExecuteQuitRace(QuitRaceCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.QuitRace.OnNext(command);
        }

        public virtual void ExecuteTrySkill(TrySkillCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.TrySkill.OnNext(command);
        }

        /// <summary>
        /// For callers that only have a SkillType. This gives the same result as
        /// ExecuteTrySkill(TrySkillCommand) with Argument set to arg.
        /// </summary>
        public virtual void ExecuteTrySkill (SkillType arg) {
            // Creates a TrySkill command carrying the argument and fires the TrySkill Signal with it.
            TrySkillCommand command = new TrySkillCommand();
            command.Sender = this.TMRCore;
            command.Argument = arg;
            TMRCore.TrySkill.OnNext(command);
        }
    }

    #endregion
    
    
    #region Core

    /// <summary>
    /// Base class for the RaceResultView ViewBase.
    /// 
    /// </summary>
    public class RaceResultViewBase : ViewBase
    {
        
        /// <summary>
        /// These hold the same starting values as the fields in TMRCoreViewBase and are copied into
        /// the view model the same way in InitializeViewModel.
        /// </summary>
        [UFGroup("View Model Properties")]
        [HideInInspector]
        [SerializeField]
        public bool _RaceStarted;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public float _SkillMeter;
        
        [HideInInspector]
        [SerializeField]
        [UFGroup("View Model Properties")]
        public float _SkillMeterMax;
        
        [HideInInspector]
        [SerializeField]
        [UFGroup("View Model Properties")]
        public float _SkillMeterDrain;
        
        [HideInInspector]
        [SerializeField]
        [UFGroup("View Model Properties")]
        public ViewBase _Race;

        /// <summary>
        /// Gets the default identifier. This is only used if NOT overriden with a custom ViewModel object.
        /// </summary>
        public override string DefaultIdentifier
        {
            // This is the same identifier as TMRCoreViewBase, so change both together.
            get { return "TMRCore"; }
        }
        
        /// <summary>
        /// Gets the ViewModel type for this ViewBase.
        /// </summary>
        public override Type ViewModelType
        {
            get
            {
                return typeof (TMRCoreViewModel);
            }
        }

        /// <summary>
        /// This can be used to get the strongly type underlying view model instance when writing custom source.
        /// </summary>
        public TMRCoreViewModel TMRCore
        {
            get
            {
                // This hard cast throws InvalidCastException for another view model type and
                // returns null when none is set.
                return (TMRCoreViewModel)ViewModelObject;
            }
        }

        
        /// <summary>
        /// This method is called by the base view to initialize bindings from the scene to the view model
        /// </summary>
        /// <param name="model">The ViewModel instance (or ViewModel instance provided)</param>
        protected override void InitializeViewModel (uFrame.MVVM.ViewModel model)
        {
            // The same five inspector values are copied here as in TMRCoreViewBase. If both views
            // are given the same view model, whichever initializes later decides RaceStarted, the
            // skill meter values and Race.
            base.InitializeViewModel(model);
            // Get the properly typed reference to the view model
            TMRCoreViewModel viewModel = (TMRCoreViewModel)model;
            // Apply property initializers
            viewModel.RaceStarted = this._RaceStarted; 
            // Apply property initializers
            viewModel.SkillMeter = this._SkillMeter; 
            // Apply property initializers
            viewModel.SkillMeterMax = this._SkillMeterMax; 
            // Apply property initializers
            viewModel.SkillMeterDrain = this._SkillMeterDrain; 
            // Apply property initializers
            viewModel.Race = (_Race != null) ? uFrame.MVVM.Services.ViewService.FetchViewModel(this._Race) as RaceViewModel : null;            
                
        }

        /// <summary>
        /// This method should be where all command bindings (command.CommandExecuted) happen on
        /// the ViewModel.
        /// </summary>
        public override void Bind ()
        {
            // Call the base implementation
            base.Bind();
        }


        public virtual void ExecuteFinishTheRace() {
            // Fire the FinishTheRace Signal with a new command instance
            TMRCore.FinishTheRace.OnNext(new FinishTheRaceCommand(){Sender = this.TMRCore});
        }

        public virtual void ExecuteStartTheRace() {
            // Fire the StartTheRace Signal with a new command instance
            TMRCore.StartTheRace.OnNext(new StartTheRaceCommand(){Sender = this.TMRCore});
        }

        public virtual void ExecuteOpenPreRace() {
            // Fire the OpenPreRace Signal with a new command instance
            TMRCore.OpenPreRace.OnNext(new OpenPreRaceCommand(){Sender = this.TMRCore});
        }

        public virtual void ExecuteQuitRace() {
            // Fire the QuitRace Signal with a new command instance
            TMRCore.QuitRace.OnNext(new QuitRaceCommand(){Sender = this.TMRCore});
        }

        /// <summary>
        /// The game-flow commands from here on exist only on this view base, not on
        /// TMRCoreViewBase. They still go through the same TMRCore view model and need it set
        /// before they are called.
        /// </summary>
        public virtual void ExecuteStartGame() {
            // Fire the StartGame Signal with a new command instance
            TMRCore.StartGame.OnNext(new StartGameCommand(){Sender = this.TMRCore});
        }

        public virtual void ExecutePauseGame() {
            // Fire the PauseGame Signal with a new command instance
            TMRCore.PauseGame.OnNext(new PauseGameCommand(){Sender = this.TMRCore});
        }

        public virtual void ExecuteUnpauseGame() {
            // Fire the UnpauseGame Signal with a new command instance
            TMRCore.UnpauseGame.OnNext(new UnpauseGameCommand(){Sender = this.TMRCore});
        }

        public virtual void ExecuteFinishGame() {
            // Fire the FinishGame Signal with a new command instance
            TMRCore.FinishGame.OnNext(new FinishGameCommand(){Sender = this.TMRCore});
        }

        public virtual void ExecuteReloadGame() {
            // Fire the ReloadGame Signal with a new command instance
            TMRCore.ReloadGame.OnNext(new ReloadGameCommand(){Sender = this.TMRCore});
        }

        public virtual void ExecuteSetupGame() {
            // Fire the SetupGame Signal with a new command instance
            TMRCore.SetupGame.OnNext(new SetupGameCommand(){Sender = this.TMRCore});
        }



        /// <summary>
        /// The caller's Sender is overwritten and the passed command object is sent as is.
        /// </summary>
        public virtual void ExecuteFinishTheRace(FinishTheRaceCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.FinishTheRace.OnNext(command);
        }

        public virtual void ExecuteActivateSkill(ActivateSkillCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.ActivateSkill.OnNext(command);
        }

        public virtual void ExecuteStartTheRace(StartTheRaceCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.StartTheRace.OnNext(command);
        }

        public virtual void ExecuteOpenPreRace(OpenPreRaceCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.OpenPreRace.OnNext(command);
        }

        public virtual void ExecuteQuitRace(QuitRaceCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.QuitRace.OnNext(command);
        }

        public virtual void ExecuteTrySkill(TrySkillCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.TrySkill.OnNext(command);
        }

        public virtual void ExecuteStartGame(StartGameCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.StartGame.OnNext(command);
        }

        public virtual void ExecutePauseGame(PauseGameCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.PauseGame.OnNext(command);
        }

        public virtual void ExecuteUnpauseGame(UnpauseGameCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.UnpauseGame.OnNext(command);
        }

        public virtual void ExecuteFinishGame(FinishGameCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.FinishGame.OnNext(command);
        }

        public virtual void ExecuteReloadGame(ReloadGameCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.ReloadGame.OnNext(command);
        }

        public virtual void ExecuteSetupGame(SetupGameCommand command) {
            command.Sender = this.TMRCore;
            TMRCore.SetupGame.OnNext(command);
        }

        /// <summary>
        /// Builds a TrySkill command from a bare SkillType, the same as passing a command with
        /// Argument set to arg.
        /// </summary>
        public virtual void ExecuteTrySkill (SkillType arg) {
            // Creates a TrySkill command carrying the argument and fires the TrySkill Signal with it.
            TrySkillCommand command = new TrySkillCommand();
            command.Sender = this.TMRCore;
            command.Argument = arg;
            TMRCore.TrySkill.OnNext(command);
        }
    }

    #endregion
    
}
