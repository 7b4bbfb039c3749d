using System;
using System.Collections.Generic;
using System.Linq;
using uFrame.Kernel;
using uFrame.IOC;
using uFrame.MVVM;


namespace Draterex{
    /// <summary>
    /// Controller for Setting view models. It wires RefreshValue and SaveValue to virtual methods and
    /// tracks instances in the injected manager.
    /// </summary>
    public class SettingControllerBase : Controller
    {
        private IViewModelManager _SettingViewModelManager;

        /// <summary>
        /// Used to store an instances of - Setting
        /// </summary>
        /// <value>
        /// An IViewModelManager that contains all instances of SettingViewModel
        /// </value>
        [Inject("Setting")]
        public IViewModelManager SettingViewModelManager
        {
            get
            {
                return _SettingViewModelManager;
            }
            set
            {
                _SettingViewModelManager = value;
            }
        }

        /// <summary>
        /// Used to setup the controller with any event handlers it may use.
        /// </summary>
        public override void Setup()
        {
            base.Setup();
        }

        /// <summary>
        /// Used to initialize new view models that are created with the by the kernel.
        /// </summary>
        /// <param name="viewModel">The view model that should be initialized.</param>
        public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            InitializeSetting(viewModel as SettingViewModel);
        }

        /// <summary>
        /// Used to create an instance of the object - Setting, without applying the default setup
        /// </summary>
        /// <returns>An empty instance of Setting</returns>
        public override ViewModel CreateEmpty()
        {
            return new SettingViewModel(EventAggregator);
        }

        /// <summary>
        /// Used to apply the default setup of a new view model for the composition - Setting.
        /// </summary>
        /// <param name="viewModel">The ViewModel to apply setup defaults to.</param>
        public virtual void InitializeSetting(SettingViewModel viewModel)
        {
            viewModel.RefreshValue.Action = RefreshValueHandler;
            viewModel.SaveValue.Action = SaveValueHandler;
            SettingViewModelManager.Add(viewModel);
        }

        /// <summary>
        /// Handles the dispose of the View Model.
        ///  Use ViewModel.MarkedForDeletion() to dispose of a ViewModel
        /// </summary>
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            SettingViewModelManager.Remove(viewModel);
        }

        /// <summary>
        /// Invoked by the command or event - RefreshValueCommand.
        /// </summary>
        public virtual void RefreshValue(SettingViewModel viewModel)
        {
            // To use a custom action create a partial class
        }

        /// <summary>
        /// Invoked by the command or event - SaveValueCommand.
        /// </summary>
        public virtual void SaveValue(SettingViewModel viewModel)
        {
            // To use a custom action create a partial class
        }

        /// <summary>
        /// Wrapper used to resolve the view model and invoke RefreshValue
        /// </summary>
        public virtual void RefreshValueHandler(RefreshValueCommand command)
        {
            RefreshValue(command.Sender as SettingViewModel);
        }

        /// <summary>
        /// Wrapper used to resolve the view model and invoke SaveValue
        /// </summary>
        public virtual void SaveValueHandler(SaveValueCommand command)
        {
            SaveValue(command.Sender as SettingViewModel);
        }
    }
}
