using uFrame.MVVM;

namespace Draterex {
    
    
    /// <summary>
    /// Cleanup empties the racer list; the standings board does the rest on its own hooks.
    /// </summary>
    public class RacerListController : RacerListControllerBase {
        
        public override void RacerListCleanup(RacerListViewModel viewModel) {
            base.RacerListCleanup(viewModel);
            
            viewModel.RacerList.Clear();
        }
    }
}
