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
        
        [Inject]
        public RaceManagerService RaceManagerService;
        
        public override void OpenPreRace(TMRCoreViewModel viewModel) {
            base.OpenPreRace(viewModel);
            
            // The race left's player racer and skills go: the throttle views wait for the new
            // racer, and the skills for the Reset at the countdown's end.
            TMRCoreService.Player = null;
            viewModel.SkillMeter = 0;
            viewModel.SkillsAvailable.Clear();
            
            // StartRace pairs Racers[i] with the i-th car of the race scene.
            viewModel.Racers.Clear();
            foreach (var car in IRDSStatistics.instance.GetAllDrivers())
                viewModel.Racers.Add(RacerController.CreateRacer());
            
            // A one-menu stack: the menu opens and the loading screen hides once it is there.
            Publish(new MenuTransition { TargetStack = new List<string> { "Consumables" } });
        }
        
        public override void FinishGame(GameCoreViewModel viewModel) {
            base.FinishGame(viewModel);
            
            var racerList = RacerList();
            if (racerList != null) racerList.ExecuteRacerListStop();
            
            // Only a finish that the game takes (from GameOngoing to GameOver) ends the race: a
            // race reloaded at its finish, as iterationTesting does, gets no rewards.
            if (!(viewModel.GameState is GameOngoing))
                return;
            
            // The race's results are in by now, in finishing order.
            var core = (TMRCoreViewModel)viewModel;
            var player = core.Results.First(result => result.IsPlayer);
            TMRCoreService.RewardRace(core.Race, player.Position, core.Results.Count - 1);
            
            // Beating the tuner at the current progress opens the next tuner and its race.
            if (player.Position == 1 && core.Race == RaceManagerService.GetTunerRace())
                RaceManagerService.CurrentTunerProgress++;
            
            Publish(new MenuTransition { TargetStack = new List<string> { "Results" } });
        }
        
        public override void QuitRace(TMRCoreViewModel viewModel) {
            base.QuitRace(viewModel);
            
            var racerList = RacerList();
            if (racerList != null) racerList.ExecuteRacerListCleanup();
            
            Publish(new SceneTransition { SceneName = "MenuScene" });
        }
        
        /// <summary>
        /// What one skill takes from the skill meter.
        /// </summary>
        public const float SkillCost = 25f;
        
        /// <summary>
        /// A skill runs when the race has it available and the meter holds its cost, which it
        /// takes.
        /// </summary>
        public override void TrySkill(TMRCoreViewModel viewModel, SkillType arg) {
            base.TrySkill(viewModel, arg);
            
            var skill = (int)arg;
            if (skill >= viewModel.SkillsAvailable.Count || !viewModel.SkillsAvailable[skill]) return;
            if (viewModel.SkillMeter < SkillCost) return;
            
            viewModel.SkillMeter -= SkillCost;
            viewModel.Execute(new ActivateSkillCommand { Skill = arg });
        }
        
        /// <summary>
        /// Reset (when the countdown ends) fills the meter and makes Boost, Overtake and Slow
        /// available.
        /// </summary>
        public override void ActivateSkill(TMRCoreViewModel viewModel, ActivateSkillCommand arg) {
            base.ActivateSkill(viewModel, arg);
            
            if (arg.Skill != SkillType.Reset) return;
            viewModel.SkillMeter = viewModel.SkillMeterMax;
            viewModel.SkillsAvailable.Clear();
            viewModel.SkillsAvailable.AddRange(new[] { true, true, true });
        }
        
        /// <summary>
        /// The standings board's racer list holds the race's racers, then starts.
        /// </summary>
        public override void StartTheRace(TMRCoreViewModel viewModel) {
            base.StartTheRace(viewModel);
            
            var racerList = RacerList();
            if (racerList == null) return;
            racerList.RacerList.Clear();
            racerList.RacerList.AddRange(viewModel.Racers);
            racerList.ExecuteRacerListStart();
        }
        
        public override void ReloadGame(GameCoreViewModel viewModel) {
            base.ReloadGame(viewModel);
            
            var racerList = RacerList();
            if (racerList != null) racerList.ExecuteRacerListReset();
        }
        
        /// <summary>
        /// The racer list "RacerList" of the race scene's standings board, if it has one.
        /// </summary>
        private RacerListViewModel RacerList() {
            return Container.Resolve<RacerListViewModel>("RacerList", true);
        }
    }
}
