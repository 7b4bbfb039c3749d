using System.Collections.Generic;
using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex {
    
    
    /// <summary>
    /// The race core's commands. OpenPreRace opens the pre-race Consumables menu in the race
    /// scene; QuitRace goes back to the menu scene.
    /// </summary>
    public class TMRCoreController : TMRCoreControllerBase {
        
        public override void OpenPreRace(TMRCoreViewModel viewModel) {
            base.OpenPreRace(viewModel);
            
            // A one-menu stack: the menu opens and the loading screen hides once it is there.
            Publish(new MenuTransition { TargetStack = new List<string> { "Consumables" } });
        }
        
        public override void QuitRace(TMRCoreViewModel viewModel) {
            base.QuitRace(viewModel);
            
            Publish(new SceneTransition { SceneName = "MenuScene" });
        }
    }
}
