/*
 * Tutorial text controller whose only override calls the base initializer.
 */
namespace Draterex {
    public class TutorialTextController : TutorialTextControllerBase {
        public override void InitializeTutorialText(TutorialTextViewModel viewModel) {
            base.InitializeTutorialText(viewModel);
        }
    }
}
