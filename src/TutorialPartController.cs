/*
 * Tutorial part controller whose three overrides only call the base implementations. Finishing and
 * activation therefore run only what the base classes define.
 */
using uFrame.IOC;
namespace Draterex
{ 
    public class TutorialPartController : TutorialPartControllerBase
    {
        public override void InitializeTutorialPart(TutorialPartViewModel viewModel)
        {
            base.InitializeTutorialPart(viewModel);
        }

        public override void FinishPart(TutorialPartViewModel viewModel)
        {
            base.FinishPart(viewModel);
        }

        public override void ActivatePart(TutorialPartViewModel viewModel)
        {
            base.ActivatePart(viewModel);
        }
    }
}
