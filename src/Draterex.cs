/*
 * Wires a rewarded-ad button into the uFrame MVVM framework, from the button on screen through to
 * the Unity Ads service. A view pushes a RequestAdCommand into its view model's RequestAd signal,
 * with the view model set as Sender. The controller has set that signal's Action to
 * RequestAdHandler, which passes the sender to RequestAd, and the concrete controller then asks
 * AdService to show the "rewardedVideo" placement. The outcome comes back later, on its own,
 * through AdService's delegate fields rather than through the controller. The system loader
 * registers a view-model manager for AdButtonViewModel and the controller in the container.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Draterex;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.IOC;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

namespace Draterex
{ 
    /// <summary>
    /// Carries no data of its own; the Sender set by the view is what tells the controller which
    /// button was pressed.
    /// </summary>
    public class RequestAdCommand : uFrame.MVVM.ViewModelCommand
    {
    }
    
    public class AdButtonControllerBase : uFrame.MVVM.Controller {

        /// <summary>
        /// Holds the manager injected under the id "AdButton". InitializeAdButton adds each view
        /// model to it and DisposingViewModel removes it, so it tracks the live buttons.
        /// </summary>
        private uFrame.MVVM.IViewModelManager _AdButtonViewModelManager;
        
        [uFrame.IOC.Inject("AdButton")]
        public uFrame.MVVM.IViewModelManager AdButtonViewModelManager {
            get {
                return _AdButtonViewModelManager;
            }
            set {
                _AdButtonViewModelManager = value;
            }
        }
        
        /// <summary>
        /// Lazily filters the manager's contents to AdButtonViewModel, so entries of any other type
        /// are skipped rather than cast.
        /// </summary>
        public System.Collections.Generic.IEnumerable<AdButtonViewModel> AdButtonViewModels {
            get {
                return this.AdButtonViewModelManager.OfType<AdButtonViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        /// <summary>
        /// The cast assumes this controller only receives AdButtonViewModel instances; any other
        /// ViewModel type throws an InvalidCastException here.
        /// </summary>
        public override void Initialize(uFrame.MVVM.ViewModel viewModel) {
            base.Initialize(viewModel);
            this.InitializeAdButton(((AdButtonViewModel)(viewModel)));
        }
        
        /// <summary>
        /// A fresh GUID string is used as the identifier, so every button created this way is
        /// distinct in the manager.
        /// </summary>
        public virtual AdButtonViewModel CreateAdButton() {
            return ((AdButtonViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModel CreateEmpty() {
            return new AdButtonViewModel(this.EventAggregator);
        }
        
        /// <summary>
        /// Setting the signal's Action is what routes every RequestAd OnNext on this view model to
        /// RequestAdHandler. Registration in the manager follows, so a button only appears in
        /// AdButtonViewModels once it is wired.
        /// </summary>
        public virtual void InitializeAdButton(AdButtonViewModel viewModel) {
            viewModel.RequestAd.Action = this.RequestAdHandler;
            this.AdButtonViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            this.AdButtonViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Empty hook in the base; AdButtonController overrides it to show the ad.
        /// </summary>
        public virtual void RequestAd(AdButtonViewModel viewModel) {
        }
        
        /// <summary>
        /// Uses an "as" cast, so a Sender that is not an AdButtonViewModel reaches RequestAd as
        /// null.
        /// </summary>
        public virtual void RequestAdHandler(RequestAdCommand command) {
            this.RequestAd(command.Sender as AdButtonViewModel);
        }
    }
    
    public class AdButtonController : AdButtonControllerBase
    {

        /// <summary>
        /// Filled by the container; RequestAd below dereferences it without a null check, so it
        /// must be registered before a button is pressed.
        /// </summary>
        [uFrame.IOC.Inject]
        public AdService AdService;

        [Inject]
        public EnergyService EnergyService;
        
        
        public override void InitializeAdButton(AdButtonViewModel viewModel)
        {
            base.InitializeAdButton(viewModel);
      
        }
        
        
        /// <summary>
        /// The view model is not consulted for the ad itself. ShowRewardedAd returns at once, and
        /// success is reported later through AdService.onAdSuccess.
        /// </summary>
        public override void RequestAd(AdButtonViewModel viewModel)
        {
            base.RequestAd(viewModel);
            AdService.ShowRewardedAd();
           
            
        }
        
        

        
        
        
    }
    
    public class AdServiceBase : uFrame.Kernel.SystemServiceMonoBehavior {
        
        public override void Setup() {
            base.Setup();
        }
    }
    
    /// <summary>
    /// Wraps UnityEngine.Advertisements behind readiness checks and reports outcomes through three
    /// public delegate fields, each called only when something has been assigned to it.
    /// </summary>
    public class AdService : AdServiceBase
    {
        
        public AdsAvailable onAdsAvailability;

        public AdSuccess onAdSuccess;

        public AdShown onAdShown;
        
        /// <summary>
        /// Caches the result of the last CanWatchAd check; it is refreshed after every rewarded-ad
        /// result.
        /// </summary>
        private bool _adAvailable = false;
        
        public delegate void AdsAvailable(bool available);

        public delegate void AdSuccess(bool success);

        public delegate void AdShown();
        
       
        public bool _debug;

        /// <summary>
        /// Queries readiness of the default placement, notifies onAdsAvailability with the result,
        /// and returns the same value.
        /// </summary>
        public bool CanWatchAd()
        {
            _adAvailable = Advertisement.IsReady();

            if (onAdsAvailability != null)
                onAdsAvailability(_adAvailable);

            return _adAvailable;
        }
        
        public void ShowRewardedAd()
        {
            
            // Shows the ad only when the "rewardedVideo" placement is ready. Otherwise nothing is
            // shown, and a message is logged only when _debug is set.
            if (Advertisement.IsReady("rewardedVideo"))
            {
               
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }else if(_debug)
            {
                Debug.Log("Ad not ready");
            }
        }

        
        
        /// <summary>
        /// Availability is re-checked first, so listeners learn whether another ad can be watched
        /// before the outcome is handled. Only Finished calls onAdSuccess, always with true;
        /// Skipped and Failed just log when _debug is set.
        /// </summary>
        private void HandleShowResult(ShowResult result)
        {
            CanWatchAd();
            switch (result)
            {
                case ShowResult.Finished:
                    if (_debug)
                        Debug.Log("The ad was successfully shown.");

                    if (onAdSuccess != null)
                        onAdSuccess(true);

                    break;
                case ShowResult.Skipped:
                    if (_debug)
                        Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    if (_debug)
                        Debug.LogError("The ad failed to be shown.");
                    break;
            }
        }
        
        
        /// <summary>
        /// Shows the default placement without a result callback, so finishing this ad triggers
        /// neither onAdSuccess nor an availability update.
        /// </summary>
        public void ShowAd()
        {

            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }
    }
    
    public class AdSystemLoaderBase : uFrame.Kernel.SystemLoader {

        private AdButtonController _AdButtonController;
        
        /// <summary>
        /// If nothing was injected, the first read creates the controller through the container and
        /// caches it, so later reads return the same instance.
        /// </summary>
        [uFrame.IOC.Inject]
        public virtual AdButtonController AdButtonController {
            get {
                if ((this._AdButtonController == null)) {
                    this._AdButtonController = (this.Container.CreateInstance(typeof(AdButtonController), new object[0]) as AdButtonController);
                }
                return this._AdButtonController;
            }
            set {
                this._AdButtonController = value;
            }
        }
        
        /// <summary>
        /// Registers a new ViewModelManager for AdButtonViewModel and the controller instance,
        /// which the getter above creates if needed.
        /// </summary>
        public override void Load() {
            this.Container.RegisterViewModelManager<AdButtonViewModel>(new uFrame.MVVM.ViewModelManager<AdButtonViewModel>());
            this.Container.RegisterController<AdButtonController>(this.AdButtonController);
        }
    }
    
    public class AdSystemLoader : AdSystemLoaderBase
    {
        
        public override void Load()
        {
            base.Load();
            
        }
    }

    
    public class AdButtonViewModelBase : uFrame.MVVM.ViewModel {
        
        /// <summary>
        /// Both backing fields stay null until Bind runs. Reading or writing AdAvailable before
        /// then throws a NullReferenceException.
        /// </summary>
        private uFrame.MVVM.P<bool> _AdAvailableProperty;
        
        private uFrame.MVVM.Signal<RequestAdCommand> _RequestAd;
        
        public AdButtonViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual uFrame.MVVM.P<bool> AdAvailableProperty {
            get {
                return this._AdAvailableProperty;
            }
            set {
                this._AdAvailableProperty = value;
            }
        }
        
        public virtual bool AdAvailable {
            get {
                return this.AdAvailableProperty.Value;
            }
            set {
                this.AdAvailableProperty.Value = value;
            }
        }
        
        public virtual uFrame.MVVM.Signal<RequestAdCommand> RequestAd {
            get {
                return this._RequestAd;
            }
            set {
                this._RequestAd = value;
            }
        }
        
        /// <summary>
        /// Creates the signal and the observable property; the property name "AdAvailable" matches
        /// the key used by Read and Write.
        /// </summary>
        public override void Bind() {
            base.Bind();
            this.RequestAd = new uFrame.MVVM.Signal<RequestAdCommand>(this);
            this._AdAvailableProperty = new uFrame.MVVM.P<bool>(this, "AdAvailable");
        }
        
        /// <summary>
        /// Pushes a command without setting Sender. The view's ExecuteRequestAd overloads are the
        /// path that fills it in.
        /// </summary>
        public virtual void ExecuteRequestAd() {
            this.RequestAd.OnNext(new RequestAdCommand());
        }
        
        /// <summary>
        /// Reads the key "AdAvailable", the same key Write uses, so a written state can be read
        /// back.
        /// </summary>
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            this.AdAvailable = stream.DeserializeBool("AdAvailable");
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            stream.SerializeBool("AdAvailable", this.AdAvailable);
        }
        
        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModelCommandInfo> list) {
            base.FillCommands(list);
            // Declares RequestAd as a parameterless command.
            list.Add(new uFrame.MVVM.ViewModelCommandInfo("RequestAd", this.RequestAd) { ParameterType = typeof(void) });
        }
        
        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModelPropertyInfo(this._AdAvailableProperty, false, false, false, false));
        }
    }
    
    public class AdButtonViewModel : AdButtonViewModelBase
    {
        
        public AdButtonViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(
				aggregator)
        {
        }
    }
    
    /// <summary>
    /// Unity-side view for an ad button; the inspector fields below set the initial value and the
    /// binding options for AdAvailable.
    /// </summary>
    public class AdButtonViewBase : uFrame.MVVM.ViewBase {
        
        /// <summary>
        /// Copied into the view model by InitializeViewModel as its starting AdAvailable value.
        /// </summary>
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        [UnityEngine.SerializeField()]
        public bool _AdAvailable;
        
        /// <summary>
        /// Passed to BindProperty as its last argument. The FormerlySerializedAs attribute keeps
        /// values saved under the old field name.
        /// </summary>
        [UFGroup("AdAvailable")]
        [UnityEngine.SerializeField()]
        [UnityEngine.HideInInspector()]
        [FormerlySerializedAs("_AdAvailableonlyWhenChanged")]
        protected bool _AdAvailableOnlyWhenChanged;
        
        /// <summary>
        /// When false, Bind skips the AdAvailable binding, so AdAvailableChanged is not called.
        /// </summary>
        [UnityEngine.HideInInspector()]
        [UFToggleGroup("AdAvailable")]
        public bool _BindAdAvailable = true;
        
        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }
        
        public override System.Type ViewModelType {
            get {
                return typeof(AdButtonViewModel);
            }
        }
        
        public AdButtonViewModel AdButton {
            get {
                return ((AdButtonViewModel)(this.ViewModelObject));
            }
        }
        
        /// <summary>
        /// Seeds the model from the serialized inspector value before binding happens.
        /// </summary>
        protected override void InitializeViewModel(uFrame.MVVM.ViewModel model) {
            base.InitializeViewModel(model);
            AdButtonViewModel tViewModel = ((AdButtonViewModel)(model));
            tViewModel.AdAvailable = this._AdAvailable;
        }
        
        public override void Bind() {
            base.Bind();
            if (this._BindAdAvailable) {
                this.BindProperty(this.AdButton.AdAvailableProperty, this.AdAvailableChanged, _AdAvailableOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// Empty hook that receives each new AdAvailable value through the binding; subclasses
        /// override it to update the button.
        /// </summary>
        public virtual void AdAvailableChanged(bool arg1) {
        }
        
        /// <summary>
        /// Sets Sender to this view's model so the controller's "as" cast in RequestAdHandler gets
        /// a non-null view model.
        /// </summary>
        public virtual void ExecuteRequestAd() {
            RequestAdCommand command = new RequestAdCommand();
            command.Sender = this.AdButton;
            this.AdButton.RequestAd.OnNext(command);
        }
        
        /// <summary>
        /// Reuses the caller's command but overwrites any Sender already on it with this view's
        /// model.
        /// </summary>
        public virtual void ExecuteRequestAd(RequestAdCommand command) {
            command.Sender = this.AdButton;
            this.AdButton.RequestAd.OnNext(command);
        }
    }
}
