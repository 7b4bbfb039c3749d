using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex {
    
    
    /// <summary>
    /// Enters the selected race: one unit of energy is spent, the race becomes TMRCore's race and
    /// the current race, and its scene is loaded. With no energy left nothing happens.
    /// </summary>
    public class RaceController : RaceControllerBase {
        
        [Inject]
        public EnergyService EnergyService;
        
        [Inject]
        public RaceManagerService RaceManagerService;
        
        public override void SelectRace(RaceViewModel viewModel) {
            base.SelectRace(viewModel);
            
            if (!EnergyService.ConsumeEnergy())
                return;
            
            TMRCore.Race = viewModel;
            RaceManagerService.CurrentRace = viewModel;
            
            Publish(new SceneTransition { SceneName = viewModel.LevelName });
        }
    }
}
