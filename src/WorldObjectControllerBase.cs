using System;
using System.Collections.Generic;
using System.Linq;
using uFrame.Kernel;
using uFrame.IOC;
using uFrame.MVVM;
using Invert.StateMachine;

namespace Draterex{
    /// <summary>
    /// Carries no data. The handler uses command.Sender as its target.
    /// </summary>
    public class DeactivateCommand : ViewModelCommand
    {
    }


    /// <summary>
    /// Follows the same pattern as GameCoreControllerBase, for WorldObject view models, with a
    /// single Deactivate command.
    /// </summary>
    public class WorldObjectControllerBase : Controller
    {
        private IViewModelManager _WorldObjectViewModelManager;
        /// <summary>
        /// Injected under the "GameCore" name for subclasses. Nothing in this class reads it.
        /// </summary>
        private GameCoreViewModel _GameCore;
        
        /// <summary>
        /// Used to store an instances of - WorldObject
        /// </summary>
        /// <value>
        /// An IViewModelManager that contains all instances of WorldObjectViewModel
        /// </value>
        [Inject("WorldObject")]
        public IViewModelManager WorldObjectViewModelManager
        {
            get
            {
                return _WorldObjectViewModelManager;
            }
            set
            {
                _WorldObjectViewModelManager = value;
            }
        }

        /// <summary>
        /// Quick access property for the current instance of GameCoreViewModel
        /// </summary>
        [Inject("GameCore")]
        public GameCoreViewModel GameCore
        {
            get
            {
                return _GameCore;
            }
            set
            {
                _GameCore = value;
            }
        }

        /// <summary>
        /// A strongly typed IEnumerable of the type - WorldObjectViewModel
        /// </summary>
        /// <value>
        /// All the current view models of the type WorldObjectViewModel.
        /// </value>
        public IEnumerable<WorldObjectViewModel> WorldObjectViewModels
        {
            get
            {
                // Filters the manager down to WorldObject entries. OfType throws if the manager
                // has not been injected yet.
                return WorldObjectViewModelManager.OfType<WorldObjectViewModel>();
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
            // Expects a WorldObjectViewModel. For any other type the as-cast gives null, and
            // InitializeWorldObject dereferences it.
            InitializeWorldObject(viewModel as WorldObjectViewModel);
            

        }

        /// <summary>
        /// Used to create an instance of the ViewModel - WorldObject
        /// </summary>
        /// <returns>A new instance of WorldObject</returns>
        public virtual WorldObjectViewModel CreateWorldObject()
        {
            // Each instance gets a fresh GUID as its identifier.
            return Create(Guid.NewGuid().ToString()) as WorldObjectViewModel;
        }

        /// <summary>
        /// Used to create an instance of the object - WorldObject, without applying the default setup
        /// </summary>
        /// <returns>An empty instance of WorldObject</returns>
        public override ViewModel CreateEmpty()
        {
            // Returns a bare instance that shares the event aggregator. Deactivate has no action
            // set, because InitializeWorldObject is skipped.
            return new WorldObjectViewModel(EventAggregator);
        }

        /// <summary>
        /// Used to apply the default setup of a new view model for the composition - WorldObject.
        /// </summary>
        /// <param name="viewModel">The ViewModel to apply setup defaults to.</param>
        public virtual void InitializeWorldObject(WorldObjectViewModel viewModel)
        {
            
            // The Deactivate action is wired before the model is added to the manager.
            viewModel.Deactivate.Action = DeactivateHandler;
            WorldObjectViewModelManager.Add(viewModel);

        }


        /// <summary>
        /// Handles the dispose of the View Model.
        ///  Use ViewModel.MarkedForDeletion() to dispose of a ViewModel
        /// </summary>
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Pairs with the Add in InitializeWorldObject. Base disposal runs first.
            WorldObjectViewModelManager.Remove(viewModel);
        }



        /// <summary>
        /// Invoked by the command or event - DeactivateCommand.
        /// </summary>
        public virtual void Deactivate(WorldObjectViewModel viewModel)
        {
            // To use a custom action create a partial class
        }


        /// <summary>
        /// Wrapper used to resolve the view model and invoke Deactivate
        /// </summary>
        public virtual void DeactivateHandler(DeactivateCommand command)
        {
            // If the sender is not a WorldObjectViewModel, Deactivate receives null.
            Deactivate(command.Sender as WorldObjectViewModel);
        }

        
    }
    
}
