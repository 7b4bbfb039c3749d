using uFrame.Kernel;
using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex
{
    /// <summary>
    /// Loads the TMRCore system: the view model manager, the controller and the shared TMRCore
    /// view model that the race controllers inject and the race views bind to.
    /// </summary>
    public class TMRCoreSystemLoaderBase : SystemLoader
    {
        private TMRCoreViewModel _TMRCore;
        private TMRCoreController _TMRCoreController;

        /// <summary>
        /// Store the TMRCore instance in the IOC Container
        /// </summary>
        [Inject("TMRCore")]
        public virtual TMRCoreViewModel TMRCore
        {
            get{
                if (_TMRCore == null)
                {
                    _TMRCore = this.CreateViewModel<TMRCoreViewModel>("TMRCore");
                }
                return _TMRCore;
            }
            set {  }
        }
        [Inject]
        public virtual TMRCoreController TMRCoreController {
            get{
                if (_TMRCoreController == null)
                {
                    _TMRCoreController = Container.CreateInstance(typeof (TMRCoreController)) as TMRCoreController;
                }
                return _TMRCoreController;
            }
            set { _TMRCoreController = value; }
        }

        /// <summary>
        /// Registers the view model manager, the controller and the TMRCore view model.
        /// </summary>
        public override void Load()
        {
            Container.RegisterViewModelManager<TMRCoreViewModel>(new ViewModelManager<TMRCoreViewModel>());
            Container.RegisterController<TMRCoreController>(TMRCoreController);
            Container.RegisterViewModel<TMRCoreViewModel>(TMRCore, "TMRCore");
        }
    }
}
