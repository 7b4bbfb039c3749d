using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex {
    
    
    /// <summary>
    /// Enters the selected race: one unit of energy is spent, the race becomes TMRCore's race and
    /// the current race, and its scene is loaded. With no energy left, or while a menu
    /// transition runs, nothing happens.
    /// </summary>
    public class RaceController : RaceControllerBase {
        
        [Inject]
        public EnergyService EnergyService;
        
        [Inject]
        public RaceManagerService RaceManagerService;
        
        [Inject("MenuManager")]
        public MenuManagerViewModel MenuManager;
        
        public override void SelectRace(RaceViewModel viewModel) {
            base.SelectRace(viewModel);
            
            // The menu manager takes no scene change while a transition runs, so no race is entered.
            if (MenuManager.TransitionInProgress || !EnergyService.ConsumeEnergy())
                return;
            
            TMRCore.Race = viewModel;
            RaceManagerService.CurrentRace = viewModel;
            
            Publish(new SceneTransition { SceneName = viewModel.LevelName });
        }
    }
}
