/*
 * Registers the GameCore and WorldObject view-model managers and controllers with the container,
 * plus one GameCore view model under the "GameCore" name. Each property creates its object on
 * first read, so Load obtains the instances simply by reading them.
 */
using uFrame.Kernel;
using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex
{
    public class GameCoreLoaderBase : SystemLoader
    {
        private GameCoreViewModel _GameCore;
        private GameCoreController _GameCoreController;
        private WorldObjectController _WorldObjectController;

        /// <summary>
        /// Store the GameCore instance in the IOC Container
        /// </summary>
        [Inject("GameCore")]
        public virtual GameCoreViewModel GameCore
        {
            // The setter discards any injected value, so this returns the view model the loader
            // itself created with the "GameCore" identifier, made once and then reused.
            get{
                if (_GameCore == null)
                {
                    _GameCore = this.CreateViewModel<GameCoreViewModel>("GameCore");
                }
                return _GameCore;
            }
            set {  }
        }
        [Inject]
        public virtual GameCoreController GameCoreController {
            get{
                // An injected controller is kept; otherwise one is created through the container
                // on first read.
                if (_GameCoreController == null)
                {
                    _GameCoreController = Container.CreateInstance(typeof (GameCoreController)) as GameCoreController;
                }
                return _GameCoreController;
            }
            set { _GameCoreController = value; }
        }
        [Inject]
        public virtual WorldObjectController WorldObjectController {
            get{
                if (_WorldObjectController == null)
                {
                    _WorldObjectController = Container.CreateInstance(typeof (WorldObjectController)) as WorldObjectController;
                }
                return _WorldObjectController;
            }
            set { _WorldObjectController = value; }
        }

        /// <summary>
        /// Registers the view model managers, controllers and the GameCore view model.
        /// </summary>
        public override void Load()
        {
            // Register the view model managers
            Container.RegisterViewModelManager<GameCoreViewModel>(new ViewModelManager<GameCoreViewModel>());
            Container.RegisterController<GameCoreController>(GameCoreController);
            Container.RegisterViewModelManager<WorldObjectViewModel>(new ViewModelManager<WorldObjectViewModel>());
            Container.RegisterController<WorldObjectController>(WorldObjectController);
            // Reading GameCore here creates the view model if nothing has read it earlier.
            Container.RegisterViewModel<GameCoreViewModel>(GameCore, "GameCore");
            
        }
}
}
