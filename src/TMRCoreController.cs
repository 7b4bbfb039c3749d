using System.Collections.Generic;
using System.Linq;
using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex {
    
    
    /// <summary>
    /// The race core's commands. OpenPreRace gives the race a racer per car and opens the pre-race
    /// Consumables menu in the race scene; the finish of the race grants its rewards and opens the
    /// Results menu; QuitRace goes back to the menu scene.
    /// </summary>
    public class TMRCoreController : TMRCoreControllerBase {
        
        [Inject]
        public RacerController RacerController;
        
        [Inject]
        public TMRCoreService TMRCoreService;
        
        public override void OpenPreRace(TMRCoreViewModel viewModel) {
            base.OpenPreRace(viewModel);
            
            // StartRace pairs Racers[i] with the i-th car of the race scene.
            viewModel.Racers.Clear();
            foreach (var car in IRDSStatistics.instance.GetAllDrivers())
                viewModel.Racers.Add(RacerController.CreateRacer());
            
            // A one-menu stack: the menu opens and the loading screen hides once it is there.
            Publish(new MenuTransition { TargetStack = new List<string> { "Consumables" } });
        }
        
        public override void FinishGame(GameCoreViewModel viewModel) {
            base.FinishGame(viewModel);
            
            // Only a finish that the game takes (from GameOngoing to GameOver) ends the race: a
            // race reloaded at its finish, as iterationTesting does, gets no rewards.
            if (!(viewModel.GameState is GameOngoing))
                return;
            
            // The race's results are in by now, in finishing order.
            var core = (TMRCoreViewModel)viewModel;
            var player = core.Results.First(result => result.IsPlayer);
            TMRCoreService.RewardRace(core.Race, player.Position, core.Results.Count - 1);
            
            Publish(new MenuTransition { TargetStack = new List<string> { "Results" } });
        }
        
        public override void QuitRace(TMRCoreViewModel viewModel) {
            base.QuitRace(viewModel);
            
            Publish(new SceneTransition { SceneName = "MenuScene" });
        }
    }
}
