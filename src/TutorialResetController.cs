/*
 * Resets saved tutorial progress by passing the ResetTutorials command on to the injected
 * TutorialService after the base handling.
 */
using uFrame.IOC;
namespace Draterex {
    public class TutorialResetController : TutorialResetControllerBase {
        [Inject]
        public TutorialService TutorialService;

        public override void InitializeTutorialReset(TutorialResetViewModel viewModel) {
            base.InitializeTutorialReset(viewModel);
        }

        public override void ResetTutorials(TutorialResetViewModel viewModel) {
            base.ResetTutorials(viewModel);
            // ResetProgress also cancels the running tutorial before clearing flags.
            this.TutorialService.ResetProgress();
        }
    }
}
