/*
 * Runs one race on top of the IRDS car system. It waits for the core view model, opens the
 * pre-race screen, then on the start-game command pairs each IRDS car with a racer view model by
 * index, applies upgrades and starts the IRDS countdown. While the race runs, FixedUpdate and
 * Update copy positions, times and progress from the cars into the racers. Each car's race-end
 * event feeds EndReached, which schedules RaceFinish to build the ordered results, publish stats
 * and finish the game. A reload unhooks the events and cancels pending timers before running the
 * start sequence again.
 */
using UnityEngine;
using System.Collections;
using Invert.Core.GraphDesigner;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Analytics;
using uFrame.MVVM;
using UniRx;
using System;
using uFrame.IOC;

namespace Draterex
{
    public class TMRCoreView : TMRCoreViewBase
    {
        [Inject]
        public InventoryService InventoryService;
        [Inject]
        public ProgressionService ProgressionService;
        [Inject]
        public TMRCoreService TMRCoreService;
        [Inject("ConsumableManager")]
        public ConsumableManagerViewModel ConsumableManager;
        [Inject]
        public TutorialService TutorialService;

        /// <summary>
        /// Taken from the IRDS singleton in Awake, and again in StartGame and StartRace if it is
        /// still null there.
        /// </summary>
        public IRDSStatistics irds;

        /// <summary>
        /// When set, StartRace hands the player's car to iterator and RaceFinish hands it the
        /// player's fastest lap.
        /// </summary>
        public bool iterationTesting = false;
        public SettingsIteration iterator;

        /// <summary>
        /// Cars still racing. The list is re-sorted by racePosition whenever a racer's shown
        /// position goes stale, and cars leave it for carsOrderFinished as they end.
        /// </summary>
        private List<IRDSCarControllerAI> carsOrder = new List<IRDSCarControllerAI>();
        /// <summary>
        /// Holds cars in the order EndReached first saw them finished. RaceFinish appends the
        /// still-running cars after them, so each list index plus one is a result position.
        /// </summary>
        private List<IRDSCarControllerAI> carsOrderFinished = new List<IRDSCarControllerAI>();

        /// <summary>
        /// Pending finish timers, kept so that RestartRace can cancel them.
        /// </summary>
        private List<System.IDisposable> disposables = new List<System.IDisposable>();

        /// <summary>
        /// Maps each IRDS car to the racer view model at the same index in TMRCore.Racers.
        /// </summary>
        Dictionary<IRDSCarControllerAI, RacerViewModel> carDict = new Dictionary<IRDSCarControllerAI, RacerViewModel>();

        private List<IRDSCarControllerAI> cars;
        private IRDSCarCamera cam;
        private IRDSCarControllerAI playerCar;
        private int playerResultIndex = 0;

        /// <summary>
        /// Counts calls to EndReached, one per car race-end event. In RaceFinish, entries of
        /// carsOrderFinished below this count keep their raw time.
        /// </summary>
        private int _finishCounter = 0;
        /// <summary>
        /// Set by RaceFinish so that it runs only once per race, and cleared by RestartRace.
        /// </summary>
        private bool _finished = false;

        /// <summary>
        /// Set by RestartRace so that the next StartRace puts the cars back on the grid.
        /// </summary>
        private bool _restart = false;

        public CarSkills playerSkills;

        /// <summary>
        /// Player travel distance summed in FixedUpdate. Neither StartRace nor RestartRace sets it
        /// back to zero.
        /// </summary>
        public float driveDistance = 0;
        private Vector3 currentPos;
        private Vector3 lastPos;

        public GameObject irdsmanager, TutorialPrefab;

        public string tutorialID;

        protected override void OnEnable()
        {
            base.OnEnable();
            cam = FindObjectOfType<IRDSCarCamera>();
            StartCoroutine("StartGame");            
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Leaving the race moves the core's game state through its GameReset transition.
            GameCore.GameStateProperty.Transition("GameReset");
            // The race stops the clock at its finish and on pause; the menus run on it again.
            Time.timeScale = 1;
        }

        void Awake()
        {
            irds = IRDSStatistics.instance;
        }

        [ContextMenu("Print racer info")]
        private void PrintRacers()
        {
            // Compares each racer view model's shown position with the IRDS position of the car at
            // the same index.
            for (int i = 0; i < cars.Count; i++)
            {
                Debug.Log(cars[i].GetDriverName() + " position: " + TMRCore.Racers[i].Position + ", should be " + cars[i].racePosition);
            }
        }
        
        /// <summary>
        /// Pre-race setup, run on enable and after each reload, before the start-game command
        /// triggers StartRace.
        /// </summary>
        IEnumerator StartGame()
        {

            // TMRCore may still be null when the view is enabled, so the coroutine checks again
            // each frame until it exists.
            while (TMRCore == null)
            {
                yield return null;
            }
            if (TutorialPrefab != null)
            {
                // The tutorial object is parented under this view, so it is destroyed along with
                // it.
                GameObject go = Instantiate(TutorialPrefab);
                go.transform.SetParent(transform);
            }

            TMRCore.RaceStarted = false;

            yield return null;
            ExecuteOpenPreRace();

            if (irds == null)
                irds = IRDSStatistics.instance;

            if (cars != null) cars.Clear();
            // cars is replaced by the IRDS driver list each time, and StartRace pairs racers to
            // cars in this order.
            cars = irds.GetAllDriversList();

            // Each car's rigidbody is moved half a unit up from where it stands.
            for (int i = 0; i < cars.Count; i++) cars[i].GetComponent<Rigidbody>().MovePosition(cars[i].transform.position + Vector3.up * 0.5f);

            if(cam != null)
                cam.enabled = true;
        }

        public override void StartGameExecuted(StartGameCommand command)
        {
            // The race is set up before the base handler runs.
            StartRace();
            base.StartGameExecuted(command);
        }

        /// <summary>
        /// Disposes and removes the first entry once for each entry present at the call, which
        /// empties the list. Disposing a timer subscription stops its callback from firing.
        /// </summary>
        void ClearDisposables()
        {
            for (int i = disposables.Count, j = 0; j < i; j++)
            {
                disposables[0].Dispose();
                disposables.RemoveAt(0);
            }
        }

        void PrintData()
        {
        }

        private void StartRace()
        {
            if (_restart)
            {
                // After a reload the cars are placed back on the grid before anything reads their
                // positions.
                IRDSPlaceCars.instance.RestartRaceAutoPositionCarsOnGrid();
                _restart = false;
            }

            if (irds == null)
                irds = IRDSStatistics.instance;

            // Subscribed on every start. RaceCountdownFinished removes itself, so each countdown
            // triggers it once.
            irds.onRaceStart += RaceCountdownFinished;

            Publish(new StatCollectionActivation() { Active = true });
            Publish(new StatEvent() { Name = "race_started", Value = 1, Function = StatEventType.Increment, Session = false });

            _finishCounter = 0;

            TMRCore.Results.Clear();

            carDict.Clear();
            carsOrder.Clear();
            carsOrderFinished.Clear();

            // Base levels come from the PlayerCar progression stats in stat order. The consumable
            // cases below treat indexes 0 to 3 as aero, chassis, engine and tires, so there must
            // be at least four stats.
            var upgradeCounters = new List<int>();
            var carStats = ProgressionService.GetProgressive("PlayerCar");

            foreach (var stat in carStats.Stats)
                upgradeCounters.Add(stat.CurrentLevel);

            // Reset on each start; only a HealthConsumable raises it.
            TMRCore.SkillMeterMax = 100;

            for (var i = 0; i < cars.Count; i++)
            {
                // Racers are paired with cars by index, so TMRCore.Racers needs at least as many
                // entries as IRDS has cars.
                var targetRacer = TMRCore.Racers[i];
                targetRacer.Name = cars[i].GetDriverName();
                targetRacer.Position = cars[i].racePosition;
                targetRacer.CarPosition = cars[i].transform.position;
                targetRacer.IsPlayer = false;
                carDict.Add(cars[i], TMRCore.Racers[i]);
                carsOrder.Add(cars[i]);

                var carUpgrades = cars[i].GetComponent<LoadCarFromFile>();

                // The player's car is found by its driver name.
                if (cars[i].GetDriverName() == "Player")
                {
                    playerCar = cars[i];
                    TMRCore.Racers[i].IsPlayer = true;
                    TMRCoreService.Player = TMRCore.Racers[i];

                    for (var j = 0; j < ConsumableManager.ActiveConsumables.Count; j++)
                    {
                        var item = ConsumableManager.ActiveConsumables[j];
                        switch (item.Identifier)
                        {
                            case "HealthConsumable":
                                // For example, an EffectValue of 0.5 gives a maximum of 150. Each
                                // HealthConsumable sets the value rather than adding to it, so the
                                // last one in the list wins.
                                TMRCore.SkillMeterMax = 100 * (1 + item.EffectValue);
                                break;
                            case "AeroConsumable":
                                // Effect values are truncated to whole levels, so 1.7 adds 1.
                                upgradeCounters[0] = upgradeCounters[0] + (int)item.EffectValue;
                                break;
                            case "ChassisConsumable":
                                upgradeCounters[1] = upgradeCounters[1] + (int)item.EffectValue;
                                break;
                            case "EngineConsumable":
                                upgradeCounters[2] = upgradeCounters[2] + (int)item.EffectValue;
                                break;
                            case "TiresConsumable":
                                upgradeCounters[3] = upgradeCounters[3] + (int)item.EffectValue;
                                break;
                        }
                    }

                    carUpgrades.SetCarValues(upgradeCounters);
                }
                else 
                {
                    var tunerCarUpgrades = new List<int>();

                    // In non-tuner races, opponents get the player's base levels without
                    // consumable bonuses, plus a difficulty bonus. Any difficulty other than
                    // Medium or Hard adds nothing.
                    if (TMRCore.Race.Type != RaceType.Tuner)
                    {
                        tunerCarUpgrades.AddRange(carStats.Stats.Select(stat => stat.CurrentLevel));

                        switch (TMRCore.Race.Difficulty)
                        {
                            case Difficulty.Medium:
                                // Medium gives one extra level at index 3 only.
                                tunerCarUpgrades[3] += 1;
                                break;
                            case Difficulty.Hard:
                                // Hard gives one extra level to every stat but the last,
                                // e.g. levels [2,2,2,2] become [3,3,3,2].
                                for (var j = 0; j < tunerCarUpgrades.Count - 1; j++)
                                    tunerCarUpgrades[j] += 1;
                                break;
                        }
                    }
                    else 
                    {
                        // Tuner races use the stats stored on the tuner race view model instead.
                        var tuner = (TMRCore.Race as TunerRaceViewModel);
                        tunerCarUpgrades.AddRange(tuner.TunerStats);
                    }

                    carUpgrades.SetCarValues(tunerCarUpgrades);
                }

                targetRacer.IsActive = true;
            }

            // playerCar must have been found in the loop. The skill component and the distance
            // start point are both taken from it.
            playerSkills = playerCar.GetComponent<CarSkills>();
            lastPos = playerCar.transform.position;

            if (iterationTesting)
            {
                // The first iteration starts the run; later ones apply the iterator's current
                // values.
                if (iterator.index < 1)
                    iterator.StartIteration(playerCar);
                else
                    iterator.SetValues(playerCar);
            }


            // The camera is pointed at the player one Update frame later. If no camera was found
            // at enable, it is searched for again here.
            Observable.TimerFrame(1, FrameCountType.Update).Subscribe(_ =>
            {
                if (cam == null)
                    cam = FindObjectOfType<IRDSCarCamera>();

                cam.changeTarget(playerCar.GetCarInputs().GetInstanceID());
            });

            for (int i = 0; i < cars.Count; i++)
            {
                // RaceFinish and RestartRace remove these handlers again.
                cars[i].onRaceEnd += EndReached;
            }
            playerCar.onPositionChanged += PlayerPositionChanged;

            // IRDS starts the race one second after setup, and its race-start event then calls
            // RaceCountdownFinished.
            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ =>
            {
                irds.StartTheRace();
            });
        }

        private void RaceCountdownFinished()
        {
            // Marks the race as running, which lets FixedUpdate and Update start syncing. It then
            // sends the start command and a Reset skill command.
            TMRCore.RaceStarted = true;
            irds.onRaceStart -= RaceCountdownFinished;
            ExecuteStartTheRace();
            ExecuteActivateSkill(new ActivateSkillCommand() { Skill = SkillType.Reset });
        }

        private void EndReached()
        {
            _finishCounter++;

            // Rescans every car on each call. The Contains check keeps cars that were already
            // moved from being added again, and finished cars are listed in the order this scan
            // meets them.
            for (int i = 0; i < cars.Count; i++)
            {
                if (cars[i].GetEndRace())
                {
                    carDict[cars[i]].IsActive = false;

                    if (!carsOrderFinished.Contains(cars[i]))
                    {
                        carsOrderFinished.Add(cars[i]);
                        carsOrder.Remove(cars[i]);
                    }
                }
            }

            // Once RaceFinish has run, only the bookkeeping above still happens.
            if (_finished) return;

            // When the player finishes, the camera stops and results follow five seconds later.
            // Setting RaceStarted to false also stops FixedUpdate's syncing and keeps this branch
            // from running twice.
            if (playerCar.GetEndRace() && TMRCore.RaceStarted)
            {
                TMRCore.RaceStarted = false;
                cam.enabled = false;
                disposables.Add(Observable.Timer(TimeSpan.FromSeconds(5)).Subscribe(_ =>
                {
                    RaceFinish();
                }));
            }

            // When the counter reaches the car count, results follow after one second. If both
            // timers fire, the _finished check in RaceFinish lets only the first one through.
            if (_finishCounter >= cars.Count)
            {
                disposables.Add(Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ =>
                {
                    RaceFinish();
                }));
            }
        }

        private void RaceFinish()
        {
            if (_finished) return;

            // Freezes the game clock while results are shown; OnGameOngoing and OnDisable set it
            // back to 1.
            Time.timeScale = 0;

            _finished = true;
            TMRCore.RaceStarted = false;

            playerCar.onPositionChanged -= PlayerPositionChanged;

            // Still-running cars follow the finished ones, ordered by their IRDS race position.
            carsOrderFinished.AddRange(carsOrder.OrderBy(car => car.racePosition).ToList());

            for (int i = 0; i < carsOrderFinished.Count; i++)
            {
                var car = carsOrderFinished[i];

                var time = car.GetCurrentTotalRaceTime();

                // Entries from index _finishCounter on are cars that had not finished. Their
                // elapsed time is divided by the car's lap completion value instead of being used
                // as is. For example, with 3 calls counted, the fourth entry onward is rescaled.
                if (_finishCounter <= i)
                    time = time / car.GetLapCompletionPercentage();

                // The result position is the list index plus one, and the player is recognised by
                // driver name.
                TMRCore.Results.Add(new RaceResult
                {
                    DriverName = car.GetDriverName(),
                    RaceTime = time,
                    Position = i + 1,
                    IsPlayer = car.GetDriverName() == "Player"
                });
            }

            for (int i = 0; i < cars.Count; i++)
            {
                cars[i].onRaceEnd -= EndReached;
            }

            if (iterationTesting)
            {
                iterator.LapEnd(playerCar.GetFastestLapTime());
            }

            Publish(new StatEvent() { Name = "race_finished", Value = 1, Function = StatEventType.Increment, Session = false });
            Publish(new StatEvent() { Name = "player_position", ExtraInfo = playerCar.racePosition.ToString(), ValueType = ValueType.Int, Function = StatEventType.ReplaceHigher, Session = false, Value = playerCar.racePosition });
            Publish(new StatEvent() { Name = "player_time", ValueType = ValueType.Float, Function = StatEventType.ReplaceHigher, Session = false, Value = playerCar.GetTotalTime() });
            Publish(new StatCollectionActivation() { Active = false });

            // The player's total time goes to TMRCoreService under this race's name, which is the
            // key TrackRecordView reads it back with.
            TMRCoreService.SetTrackRecord(TMRCore.Race.Name, playerCar.GetTotalTime());

            ExecuteFinishGame();
        }

        public override void ReloadGameExecuted(ReloadGameCommand command)
        {
            // The base handler runs first; then the race state is reset and the setup coroutine is
            // restarted.
            base.ReloadGameExecuted(command);
            RestartRace();
        }

        private void RestartRace()
        {
            // RaceFinish has already removed this handler if the race finished.
            if (!_finished)
                playerCar.onPositionChanged -= PlayerPositionChanged;

            for (int i = 0; i < cars.Count; i++)
            {
                cars[i].onRaceEnd -= EndReached;
            }

            // A results timer still pending from the race left must not finish the next one.
            ClearDisposables();

            _finished = false;
            _restart = true;

            TMRCore.RaceStarted = false;
            StartCoroutine("StartGame");
        }

        public override void OnGamePaused()
        {
            base.OnGamePaused();

            // Pausing freezes the clock until OnGameOngoing sets it back to 1.
            Time.timeScale = 0;
        }

        public override void OnGameOver()
        {
            base.OnGameOver();

            Publish(new StatEvent() { Name = "games_finished", Value = 1, Function = StatEventType.Increment, Session = false });
            Publish(new StatCollectionActivation() { Active = false });
        }

        public override void OnGameOngoing()
        {
            base.OnGameOngoing();
            Time.timeScale = 1;
        }

        void PlayerPositionChanged()
        {
            Publish(new StatEvent() { Name = "player_overtake", Value = 1, Function = StatEventType.Increment, Session = true });
        }

        void FixedUpdate()
        {
            // Nothing is synced before the race-start event or after the player finishes.
            if (cars == null || !TMRCore.RaceStarted) return;

            // Drains the meter by SkillMeterDrain per second and keeps it between 0 and
            // SkillMeterMax.
            TMRCore.SkillMeter = Mathf.Clamp(TMRCore.SkillMeter - Time.fixedDeltaTime * TMRCore.SkillMeterDrain, 0, TMRCore.SkillMeterMax);

            for (int i = 0; i < cars.Count; i++)
            {
                var car = cars[i];
                var racer = carDict[car];
                // Finished cars keep the last values written to their racers.
                if (car.GetEndRace()) continue;

                var disFinBonus = irds.GetAllDrivers().Length - cars.Count;

                if (racer.Position != car.racePosition)
                {

                    // The list is re-sorted only when a racer's shown position differs from the
                    // IRDS position. The shown position is then the finished count plus the car's
                    // place among running cars plus one; with 2 cars finished and this car first
                    // among the rest, it shows 3.
                    carsOrder = carsOrder.OrderBy(carOrder => carOrder.racePosition).ToList();

                    racer.Position = carsOrderFinished.Count + carsOrder.IndexOf(car) + 1;
                }

                racer.Time = car.GetCurrentTotalRaceTime();
                racer.RaceProgress = car.GetPosition();
                racer.CarPosition = car.transform.position;

                if (racer.IsPlayer)
                {
                    // For example, 125.5 seconds gives minutes 2 and seconds 5.5, shown as
                    // 02:05.50.
                    var minutes = Mathf.Floor(racer.Time / 60f);
                    var seconds = racer.Time - minutes * 60f;
                    racer.TimeAsString = string.Format("{0}:{1}", minutes.ToString("00"), seconds.ToString("00.00"));

                    currentPos = car.transform.position;
                    // Sums the player's distance once per physics step, from where the car stood
                    // on the grid.
                    driveDistance += Vector3.Distance(currentPos, lastPos);
                    lastPos = currentPos;
                }
            }
        }

        /// <summary>
        /// Keeps CarPosition current at frame rate as well as in physics steps.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (cars == null || !TMRCore.RaceStarted) return;

            for (int i = 0; i < cars.Count; i++)
            {
                var car = cars[i];
                var racer = carDict[car];

                racer.CarPosition = car.transform.position;
            }
        }

        public override void ActivateSkillExecuted(ActivateSkillCommand command)
        {
            // Fetches the skill component on demand if StartRace has not set it yet.
            if (playerSkills == null) playerSkills = playerCar.GetComponent<CarSkills>();

            Publish(new StatEvent() { Name = "skill_used", ExtraInfo = command.Skill.ToString(), Value = 1, Function = StatEventType.Increment, Session = false });

            switch (command.Skill)
            {

                case SkillType.Boost:
                    playerSkills.Boost();
                    break;
                case SkillType.Overtake:
                    playerSkills.Overtake();
                    break;
                case SkillType.Slow:
                    playerSkills.Slow();
                    break;
                // Reset, which RaceCountdownFinished sends at race start, only records the stat
                // above.
                case SkillType.Reset:
                    break;
            }
        }
    }
}
