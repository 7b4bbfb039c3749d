/*
 * Asks for a menu change by publishing a MenuTransition built from the part's target menu and
 * transition type, then finishes the part one frame later.
 */
using UniRx;
namespace Draterex {
    public class TutorialMenuRequestController : TutorialMenuRequestControllerBase {
        public override void InitializeTutorialMenuRequest(TutorialMenuRequestViewModel viewModel) {
            base.InitializeTutorialMenuRequest(viewModel);
        }

        public override void ActivatePart(TutorialPartViewModel viewModel) {
            base.ActivatePart(viewModel);
            var menuRequest = viewModel as TutorialMenuRequestViewModel;
            var transition  = new MenuTransition();
            transition.TargetMenu = menuRequest.MenuTarget;
            transition.TransitionType = menuRequest.MenuTransitionType;
            this.Publish(transition);
            // The one Update frame of delay gives the published transition a frame before the
            // section moves to its next part.
            Observable.TimerFrame(1, FrameCountType.Update).Subscribe(_ => viewModel.ExecuteFinishPart());
        }
    }
}
