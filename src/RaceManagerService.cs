using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using uFrame.Kernel;
using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex {
    /// <summary>
    /// The races and tuners of the "Races" and "Tuners" data, the race being driven, and the tuner
    /// progress, which it stores with Easy Save.
    /// </summary>
    public class RaceManagerService : SystemServiceMonoBehavior {
        private const string _fileName = "Races";

        [uFrame.IOC.Inject]
        public ValueLoaderService ValueLoaderService;

        private List<RaceViewModel> _races;

        private List<TunerDataViewModel> _tuners;

        /// <summary>
        /// The race last selected.
        /// </summary>
        public RaceViewModel CurrentRace { get; set; }

        /// <summary>
        /// Index of the last open tuner slot; tuners up to it are unlocked and its race is offered.
        /// </summary>
        public int CurrentTunerProgress {
            get {
                return ES2.Exists(_fileName + "?tag=tuner_progress") ? ES2.Load<int>(_fileName + "?tag=tuner_progress") : 0;
            }
            set {
                ES2.Save<int>(value, _fileName + "?tag=tuner_progress");
            }
        }

        /// <summary>
        /// The race last selected, or the first race until one is.
        /// </summary>
        public RaceViewModel GetCurrentRace() {
            return CurrentRace ?? GetAvailableRaces().FirstOrDefault();
        }

        /// <summary>
        /// The races of the data, in file order, but for the tuner races, which GetTunerRace
        /// offers one at a time.
        /// </summary>
        public List<RaceViewModel> GetAvailableRaces() {
            return GetRaces().Where(race => race.Type != RaceType.Tuner).ToList();
        }

        public bool GetTunerUnlocked(string tunerId) {
            int index = GetTuners().FindIndex(tuner => tuner.Identifier == tunerId);
            return index >= 0 && index <= CurrentTunerProgress;
        }

        public TunerDataViewModel GetTunerData(string tunerId) {
            return GetTuners().FirstOrDefault(tuner => tuner.Identifier == tunerId);
        }

        /// <summary>
        /// The race against the tuner at the current progress, or null when there is none.
        /// </summary>
        public TunerRaceViewModel GetTunerRace() {
            var tuners = GetTuners();
            int progress = CurrentTunerProgress;
            if (progress >= tuners.Count)
                return null;

            return GetRaces().OfType<TunerRaceViewModel>().FirstOrDefault(race => race.TunerData == tuners[progress].Identifier);
        }

        private List<RaceViewModel> GetRaces() {
            if (_races == null)
                LoadRaces();
            return _races;
        }

        private List<TunerDataViewModel> GetTuners() {
            if (_tuners == null)
                LoadTuners();
            return _tuners;
        }

        private void LoadTuners() {
            _tuners = new List<TunerDataViewModel>();
            var items = ValueLoaderService.GetObject("Tuners") as JSONClass;
            if (items == null)
                return;

            foreach (string tunerId in items.keys) {
                var node = items[tunerId];
                var tuner = this.CreateViewModel<TunerDataViewModel>();
                tuner.Identifier = tunerId;
                tuner.FirstName = node["first_name"];
                tuner.Surname = node["surname"];
                tuner.CarName = node["car"];
                tuner.URL = node["url"];
                tuner.CardPrefab = node["card"];
                foreach (JSONNode stat in node["stats"].Childs)
                    tuner.CarStats.Add(stat.AsInt);
                foreach (JSONNode line in node["extra_info"].Childs)
                    tuner.ExtraInfo.Add(line);
                _tuners.Add(tuner);
            }
        }

        private void LoadRaces() {
            _races = new List<RaceViewModel>();
            var items = ValueLoaderService.GetObject("Races") as JSONClass;
            if (items == null)
                return;

            // Every key of the "Races" object becomes one race, named by that key.
            foreach (string raceName in items.keys) {
                var node = items[raceName];
                var type = (RaceType)Enum.Parse(typeof(RaceType), node["type"]);
                RaceViewModel race;
                if (type == RaceType.Tuner) {
                    var tunerRace = this.CreateViewModel<TunerRaceViewModel>();
                    var tuner = GetTunerData(node["tuner"]);
                    tunerRace.TunerData = tuner.Identifier;
                    tunerRace.TunerName = tuner.FirstName + " " + tuner.Surname;
                    tunerRace.TunerCar = tuner.CarName;
                    tunerRace.TunerPicture = tuner.CardPrefab;
                    // The card's stats are engine, tires, weight, aero; the rival's car reads
                    // them as aero, chassis (weight), engine, tires.
                    foreach (int stat in new[] { 3, 2, 0, 1 })
                        tunerRace.TunerStats.Add(tuner.CarStats[stat]);
                    race = tunerRace;
                } else {
                    race = this.CreateViewModel<RaceViewModel>();
                }
                race.Identifier = raceName;
                race.Name = raceName;
                race.Competitors = node["rivals"].AsInt;
                race.Difficulty = (Difficulty)Enum.Parse(typeof(Difficulty), node["difficulty"]);
                race.LevelName = node["scene"];
                race.Type = type;
                foreach (JSONNode prize in node["prizes"].Childs)
                    race.Rewards.Add(prize.AsInt);
                _races.Add(race);
            }
        }
    }
}
