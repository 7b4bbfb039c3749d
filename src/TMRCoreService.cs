using System.Collections.Generic;
using UnityEngine;
using uFrame.Kernel;
using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex {
    /// <summary>
    /// Keeps what the race core shares across scenes: the player's racer, the rewards of the last
    /// race, and with Easy Save the track records (per race name) and the link rewards (per tag).
    /// </summary>
    public class TMRCoreService : SystemServiceMonoBehavior {
        private const string _fileName = "TMRCore";

        [uFrame.IOC.Inject]
        public ValueLoaderService ValueLoaderService;

        [uFrame.IOC.Inject]
        public InventoryService InventoryService;

        private List<int> _latestRewards = new List<int> { 0, 0, 0, 0 };

        /// <summary>
        /// The player's racer in the current race; null until the race sets it.
        /// </summary>
        public RacerViewModel Player { get; set; }

        /// <summary>
        /// [0] experience gained, [1] gold, [2] finishing place (1-based), [3] competitors.
        /// </summary>
        public List<int> GetLatestRewards() {
            return _latestRewards;
        }

        /// <summary>
        /// Grants the player the prize of the place reached (none past the last prize), as gold and
        /// as experience of the player's "Level", and keeps it as the latest rewards.
        /// </summary>
        public void RewardRace(RaceViewModel race, int place, int competitors) {
            int prize = place <= race.Rewards.Count ? race.Rewards[place - 1] : 0;
            _latestRewards = new List<int> { prize, prize, place, competitors };

            InventoryService.GetResource("Player", "Gold").Count += prize;
            Publish(new ActorProgress { Actor = "Player", Stat = "Level", Progress = prize });
        }

        /// <summary>
        /// Keeps the best (lowest) time of each race.
        /// </summary>
        public void SetTrackRecord(string track, float time) {
            float record = GetTrackRecord(track);
            if (record > 0 && record <= time)
                return;

            ES2.Save<float>(time, _fileName + "?tag=record_" + track);
        }

        /// <summary>
        /// 0 when the race has no record yet.
        /// </summary>
        public float GetTrackRecord(string track) {
            string path = _fileName + "?tag=record_" + track;
            if (!ES2.Exists(path))
                return 0f;

            return ES2.Load<float>(path);
        }

        public bool LinkRewarded(string tag) {
            return ES2.Exists(_fileName + "?tag=link_" + tag);
        }

        /// <summary>
        /// Gives the player the "LinkReward" gold, once per tag.
        /// </summary>
        public void RewardLink(string tag) {
            if (LinkRewarded(tag))
                return;

            var gold = InventoryService.GetResource("Player", "Gold");
            gold.Count += ValueLoaderService.GetObject("LinkReward").AsInt;
            ES2.Save<bool>(true, _fileName + "?tag=link_" + tag);
        }
    }
}
