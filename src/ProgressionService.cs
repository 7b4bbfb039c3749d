/*
 * Tracks per-actor stat levels and stores each actor as a JSON string in an Easy Save file, with
 * one tag per actor name plus a version tag. Setup resets the file when it has no version tag;
 * otherwise it loads the saved actors into the in-memory list. Lookups try memory first, then the
 * saved tag, and then build a fresh actor from the "Progressives:<name>" config, which is saved at
 * once. ActorProgress events add points to one stat, carry them through as many levels as they
 * cover, and save the actor again.
 */
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using uFrame.IOC;
using uFrame.MVVM;

namespace Draterex {
    /// <summary>
    /// Keeps track of actor stat progression and stores it with Easy Save
    /// </summary>
    public class ProgressionService : ProgressionServiceBase {
        /// <summary>
        /// File name used by LoadAll and Delete; the tag paths below spell the same name inline, so
        /// both must change together.
        /// </summary>
        private const string _fileName = "Progress";

        public bool setup;

        [uFrame.IOC.Inject]
        public ValueLoaderService ValueLoaderService;

        private ES2Settings _sets;

        private bool debug;

        /// <summary>
        /// Cache of actors already created or loaded; GetProgressive searches it before touching
        /// the file.
        /// </summary>
        private List<ProgressiveActorViewModel> _actors = new List<ProgressiveActorViewModel>();

        public override void Setup() {
            base.Setup();
            setup = true;

            // A missing version tag wipes the whole file, including actors saved without it,
            // writes version 1.0 and skips loading, so every actor later starts from config.
            if (!ES2.Exists("Progress?tag=version")) {
                ES2.Delete(_fileName);
                ES2.Save<string>("1.0", "Progress?tag=version");
                return;
            }

            if (!ES2.Exists(_fileName))
                return;

            if (debug)
                Debug.Log("Progress exists");

            ES2Data saved = ES2.LoadAll(_fileName);
            // Each tag other than "version" is an actor name written by SaveProgressive.
            foreach (string tag in saved.GetTags()) {
                if (tag == "version")
                    continue;

                _actors.Add(GetProgressive(tag));
            }
        }

        /// <summary>
        /// Resolves in three steps: an actor that is in neither memory nor the file is built from
        /// config, which also saves it.
        /// </summary>
        public ProgressiveActorViewModel GetProgressive(string actorName) {
            if (debug)
                Debug.Log("Getting progressive: " + actorName + ", stat: " + actorName);

            var actor = _actors.FirstOrDefault(act => act.Identifier == actorName);

            if (actor == null && ES2.Exists("Progress?tag=" + actorName))
                actor = LoadProgressive(actorName);

            if (actor == null)
                actor = CreateProgressive(actorName);

            return actor;
        }

        public ProgressiveStatViewModel GetProgressiveStat(string actorName, string statName) {
            if (debug)
                Debug.Log("Getting progressive: " + actorName + ", stat: " + statName);

            var actor = GetProgressive(actorName);
            // Returns null when the actor has no stat with that identifier.
            return actor.Stats.FirstOrDefault(actorStat => actorStat.Identifier == statName);
        }

        private ProgressiveActorViewModel CreateProgressive(string actorName) {
            var actor = this.CreateViewModel<ProgressiveActorViewModel>(null);
            actor.Identifier = actorName;

            if (debug)
                Debug.Log("Creating progressive: " + actorName);

            JSONNode config = ValueLoaderService.GetObject("Progressives:" + actorName);
            // The config must be a JSON object whose keys are stat names; the explicit cast throws
            // otherwise.
            foreach (string statName in ((JSONClass)config).keys) {
                var stat = this.CreateViewModel<ProgressiveStatViewModel>(null);
                stat.Identifier = statName;
                // A new stat starts at level 1 with no progress, and its cost to reach the next
                // level is initial_cost, which FirstLevelCost keeps.
                stat.CurrentLevel = 1;
                stat.NextLevelCost = config[statName]["initial_cost"].AsInt;
                stat.FirstLevelCost = stat.NextLevelCost;
                stat.LastLevelCost = config[statName]["final_cost"].AsInt;
                stat.MaxLevel = config[statName]["max_level"].AsInt;
                stat.CostReference = config[statName]["cost_reference"];
                stat.Progression = (ProgressionType)config[statName]["progression"].AsInt;
                actor.Stats.Add(stat);
            }

            // New actors are kept and saved right away, so later lookups find this same instance.
            _actors.Add(actor);
            SaveProgressive(actor);
            return actor;
        }

        private ProgressiveActorViewModel LoadProgressive(string progName) {
            var actor = this.CreateViewModel<ProgressiveActorViewModel>(null);
            string json = ES2.Load<string>("Progress?tag=" + progName);

            if (debug)
                Debug.Log("Loading: " + json);

            actor.DeserializeFromJSON(json);
            _actors.Add(actor);

            // Only cost_reference and max_level are re-read from config, so edits to them reach
            // saved actors; level and progress keep their saved values, and NextLevelCost is
            // recomputed from the current level.
            JSONNode config = ValueLoaderService.GetObject("Progressives:" + progName);
            for (int i = 0; i < actor.Stats.Count; i++) {
                var stat = actor.Stats[i];
                stat.CostReference = config[stat.Identifier]["cost_reference"];
                stat.MaxLevel = config[stat.Identifier]["max_level"].AsInt;
                stat.NextLevelCost = GetLevelCost(stat.CurrentLevel, actor, stat);
            }

            return actor;
        }

        private void SaveProgressive(ProgressiveActorViewModel progActor) {
            if (debug)
                Debug.Log("Saving " + progActor.Identifier + ": " + progActor.SerializeToJSON());

            // Overwrites the actor's tag with its full JSON; the tag is the Identifier, which is
            // the actor name used in lookups.
            ES2.Save<string>(progActor.SerializeToJSON(), "Progress?tag=" + progActor.Identifier);
        }

        public override void ActorProgressHandler(ActorProgress data) {
            base.ActorProgressHandler(data);

            if (debug)
                Debug.Log("Actor " + data.Actor + " progress: " + data.Progress);

            var actor = GetProgressive(data.Actor);
            if (actor == null)
                return;

            if (debug)
                Debug.Log("Actor found");

            if (debug)
                Debug.Log("Actor stats: " + actor.Stats.Count + ", looking for " + data.Stat);

            var stat = actor.Stats.FirstOrDefault(s => s.Identifier == data.Stat);
            if (stat == null)
                return;

            if (debug)
                Debug.Log("Actor stat found: " + stat.ProgressInLevel);

            // Points beyond the current level carry into later levels. For example, with no cost
            // table, cost 100, progress 80, level 1 of 5 and 50 points: 20 points fill the level,
            // the level becomes 2 with cost 200 and progress 0, and the remaining 30 leave
            // progress at 30.
            int remaining = data.Progress;
            while (remaining > 0) {
                // Each step is capped at what the current level still needs.
                int change = Mathf.Clamp(remaining, 0, stat.NextLevelCost - stat.ProgressInLevel);

                if (debug)
                    Debug.Log("Progress change: " + change);

                remaining -= change;
                stat.ProgressInLevel += change;

                if (debug)
                    Debug.Log("Progress in level: " + stat.ProgressInLevel + ", next level cost: " + stat.NextLevelCost);

                if (stat.ProgressInLevel >= stat.NextLevelCost) {
                    if (stat.CurrentLevel < stat.MaxLevel) {
                        stat.CurrentLevel += 1;

                        if (debug)
                            Debug.Log(stat.Identifier + " levels up to " + stat.CurrentLevel);

                        stat.ProgressInLevel = 0;
                        stat.NextLevelCost = GetLevelCost(stat.CurrentLevel, actor, stat);
                    }
                    else {
                        // At MaxLevel the stat stays full and any points left over are dropped,
                        // which also ends the loop.
                        remaining = 0;
                    }
                }
            }

            // Saves even when no points were applied, for example when zero or negative Progress
            // skips the loop.
            SaveProgressive(actor);
        }

        private float ProgressValue(float value, ProgressionType progression) {
            switch (progression) {
                case ProgressionType.Geom:
                    return value * 1.3f;
                case ProgressionType.Add:
                    return value + 100f;
                case ProgressionType.Log:
                    return 1f;
                default:
                    return 1f;
            }
        }

        private int GetLevelCost(int level, int maxLevel, int firstLevelExp, int lastLevelExp) {
            float growth = Mathf.Log((float)lastLevelExp / firstLevelExp) / (maxLevel - 1);
            float scale = firstLevelExp / (Mathf.Exp(growth) - 1f);
            return Mathf.FloorToInt(scale * Mathf.Exp(growth * level));
        }

        /// <summary>
        /// Looks up the next level's cost in the "ProgressiveCosts" table named by the stat's cost
        /// reference, keyed by CurrentLevel + 1 as a string; the level argument is used only for
        /// the level * 100 fallback. When both actor and stat are passed, the reference is neither
        /// empty nor "none", and CurrentLevel is 2, it returns entry "3"; without that entry, level
        /// 3 gives 300.
        /// </summary>
        public int GetLevelCost(int level, ProgressiveActorViewModel actor = null, ProgressiveStatViewModel actorStat = null) {
            if (actor != null && actorStat != null && actorStat.CostReference != string.Empty && actorStat.CostReference != "none") {
                JSONNode costs = ValueLoaderService.GetObject("ProgressiveCosts")[actorStat.CostReference];
                if (costs[(actorStat.CurrentLevel + 1).ToString()] != null)
                    return costs[(actorStat.CurrentLevel + 1).ToString()].AsInt;
            }

            return level * 100;
        }
    }
}
