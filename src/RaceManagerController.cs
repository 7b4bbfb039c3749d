using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex {
    
    
    /// <summary>
    /// Fills the race manager's Races with the races of the data.
    /// </summary>
    public class RaceManagerController : RaceManagerControllerBase {
        
        [Inject]
        public RaceManagerService RaceManagerService;
        
        public override void GetAvailableRaces(RaceManagerViewModel viewModel) {
            base.GetAvailableRaces(viewModel);
            
            viewModel.Races.Clear();
            viewModel.Races.AddRange(RaceManagerService.GetAvailableRaces());
        }
    }
}
