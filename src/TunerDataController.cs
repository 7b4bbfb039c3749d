using uFrame.MVVM;

namespace Draterex {
    
    
    /// <summary>
    /// More info on a tuner opens the tuner detail panel, the "Tuner Info" pop-up, which shows the
    /// tuner in focus in the carousel.
    /// </summary>
    public class TunerDataController : TunerDataControllerBase {
        
        public override void ShowMoreInfo(TunerDataViewModel viewModel) {
            base.ShowMoreInfo(viewModel);
            Publish(new MenuTransition { TargetMenu = "Tuner Info", TransitionType = MenuTransitionType.PopUp });
        }
    }
}
