/*
 * Copies a tutorial part's menu blocking settings onto the shared menu manager, then finishes the
 * part at once.
 */
using uFrame.IOC;
using UniRx;
namespace Draterex {
	public class TutorialMenuBlockController : TutorialMenuBlockControllerBase
    {
        [Inject("MenuManager")]
        public MenuManagerViewModel menuManager;
        
        public override void InitializeTutorialMenuBlock(TutorialMenuBlockViewModel viewModel)
        {
            base.InitializeTutorialMenuBlock(viewModel);
        }

        public override void ActivatePart(TutorialPartViewModel viewModel)
        {
            base.ActivatePart(viewModel);
            var menuBlock = viewModel as TutorialMenuBlockViewModel;
            // The flags stay on the menu manager after the part ends, until something else writes
            // them. Finishing at once lets the section move straight on.
            menuManager.BlockHardwareButtons = menuBlock.BlockHardwareButtons;
            menuManager.BlockTransitions = menuBlock.BlockMenuTransitions;
            viewModel.ExecuteFinishPart();
        }
    }
}
