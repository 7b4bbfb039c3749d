using System;
using System.Collections.Generic;
using System.Linq;
using uFrame.Kernel;
using uFrame.IOC;
using uFrame.MVVM;
using Invert.StateMachine;


namespace Draterex{
    /// <summary>
    /// These commands carry no data. Each handler finds its target view model through
    /// command.Sender.
    /// </summary>
    public class StartGameCommand : ViewModelCommand
    {
    }

    public class PauseGameCommand : ViewModelCommand
    {
    }

    public class UnpauseGameCommand : ViewModelCommand
    {
    }

    public class FinishGameCommand : ViewModelCommand
    {
    }

    public class ReloadGameCommand : ViewModelCommand
    {
    }

    public class SetupGameCommand : ViewModelCommand
    {
    }


    /// <summary>
    /// Controller for GameCore view models. It wires each command to a virtual method and tracks
    /// instances in the injected manager.
    /// </summary>
    public class GameCoreControllerBase : Controller
    {
        /// <summary>
        /// Both fields are filled by injection under the "GameCore" name.
        /// </summary>
        private IViewModelManager _GameCoreViewModelManager;
        private GameCoreViewModel _GameCore;
        
        /// <summary>
        /// Used to store an instances of - GameCore
        /// </summary>
        /// <value>
        /// An IViewModelManager that contains all instances of GameCoreViewModel
        /// </value>
        [Inject("GameCore")]
        public IViewModelManager GameCoreViewModelManager
        {
            get
            {
                return _GameCoreViewModelManager;
            }
            set
            {
                _GameCoreViewModelManager = value;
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
        /// A strongly typed IEnumerable of the type - GameCoreViewModel
        /// </summary>
        /// <value>
        /// All the current view models of the type GameCoreViewModel.
        /// </value>
        public IEnumerable<GameCoreViewModel> GameCoreViewModels
        {
            get
            {
                // Filters the manager down to GameCore entries. OfType throws if the manager has
                // not been injected yet.
                return GameCoreViewModelManager.OfType<GameCoreViewModel>();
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
            // Expects a GameCoreViewModel. For any other type the as-cast gives null, and
            // InitializeGameCore then dereferences it.
            InitializeGameCore(viewModel as GameCoreViewModel);
            

        }

        /// <summary>
        /// Used to create an instance of the ViewModel - GameCore
        /// </summary>
        /// <returns>A new instance of GameCore</returns>
        public virtual GameCoreViewModel CreateGameCore()
        {
            // Each instance gets a fresh GUID as its identifier, so repeated calls do not reuse an
            // identifier.
            return Create(Guid.NewGuid().ToString()) as GameCoreViewModel;
        }

        /// <summary>
        /// Used to create an instance of the object - GameCore, without applying the default setup
        /// </summary>
        /// <returns>An empty instance of GameCore</returns>
        public override ViewModel CreateEmpty()
        {
            // Returns a bare instance that shares the controller's event aggregator. No command
            // actions are wired, because InitializeGameCore is not applied.
            return new GameCoreViewModel(EventAggregator);
        }

        /// <summary>
        /// Used to apply the default setup of a new view model for the composition - GameCore.
        /// </summary>
        /// <param name="viewModel">The ViewModel to apply setup defaults to.</param>
        public virtual void InitializeGameCore(GameCoreViewModel viewModel)
        {
            
            // Every command gets its handler here, before the model is added to the manager.
            viewModel.StartGame.Action = StartGameHandler;
            viewModel.PauseGame.Action = PauseGameHandler;
            viewModel.UnpauseGame.Action = UnpauseGameHandler;
            viewModel.FinishGame.Action = FinishGameHandler;
            viewModel.ReloadGame.Action = ReloadGameHandler;
            viewModel.SetupGame.Action = SetupGameHandler;
            // Pairs with the Remove in DisposingViewModel, which keeps GameCoreViewModels in step
            // with live instances.
            GameCoreViewModelManager.Add(viewModel);

        }


        /// <summary>
        /// Handles the dispose of the View Model.
        ///  Use ViewModel.MarkedForDeletion() to dispose of a ViewModel
        /// </summary>
        public override void DisposingViewModel(ViewModel viewModel)
        {
            // Base disposal runs first, and only then does the model leave the manager.
            base.DisposingViewModel(viewModel);
            GameCoreViewModelManager.Remove(viewModel);
        }



        /// <summary>
        /// Invoked by the command or event - StartGameCommand.
        /// </summary>
        public virtual void StartGame(GameCoreViewModel viewModel)
        {
            // To use a custom action create a partial class
        }

        /// <summary>
        /// Invoked by the command or event - PauseGameCommand.
        /// </summary>
        public virtual void PauseGame(GameCoreViewModel viewModel)
        {
            // To use a custom action create a partial class
        }

        /// <summary>
        /// Invoked by the command or event - UnpauseGameCommand.
        /// </summary>
        public virtual void UnpauseGame(GameCoreViewModel viewModel)
        {
            // To use a custom action create a partial class
        }

        /// <summary>
        /// Invoked by the command or event - FinishGameCommand.
        /// </summary>
        public virtual void FinishGame(GameCoreViewModel viewModel)
        {
            // To use a custom action create a partial class
        }

        /// <summary>
        /// Invoked by the command or event - ReloadGameCommand.
        /// </summary>
        public virtual void ReloadGame(GameCoreViewModel viewModel)
        {
            // To use a custom action create a partial class
        }

        /// <summary>
        /// Invoked by the command or event - SetupGameCommand.
        /// </summary>
        public virtual void SetupGame(GameCoreViewModel viewModel)
        {
            // To use a custom action create a partial class
        }


        /// <summary>
        /// Wrapper used to resolve the view model and invoke StartGame
        /// </summary>
        public virtual void StartGameHandler(StartGameCommand command)
        {
            // Each handler passes command.Sender through an as-cast. If the sender is not a
            // GameCoreViewModel, the virtual method receives null. The base methods do nothing
            // until overridden.
            StartGame(command.Sender as GameCoreViewModel);
        }

        /// <summary>
        /// Wrapper used to resolve the view model and invoke PauseGame
        /// </summary>
        public virtual void PauseGameHandler(PauseGameCommand command)
        {
            PauseGame(command.Sender as GameCoreViewModel);
        }

        /// <summary>
        /// Wrapper used to resolve the view model and invoke UnpauseGame
        /// </summary>
        public virtual void UnpauseGameHandler(UnpauseGameCommand command)
        {
            UnpauseGame(command.Sender as GameCoreViewModel);
        }

        /// <summary>
        /// Wrapper used to resolve the view model and invoke FinishGame
        /// </summary>
        public virtual void FinishGameHandler(FinishGameCommand command)
        {
            FinishGame(command.Sender as GameCoreViewModel);
        }

        /// <summary>
        /// Wrapper used to resolve the view model and invoke ReloadGame
        /// </summary>
        public virtual void ReloadGameHandler(ReloadGameCommand command)
        {
            ReloadGame(command.Sender as GameCoreViewModel);
        }

        /// <summary>
        /// Wrapper used to resolve the view model and invoke SetupGame
        /// </summary>
        public virtual void SetupGameHandler(SetupGameCommand command)
        {
            SetupGame(command.Sender as GameCoreViewModel);
        }

        
    }
    
}
