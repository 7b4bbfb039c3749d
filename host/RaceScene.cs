using System.Collections;
using System.Collections.Generic;
using Draterex;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// The race scenes, one per scene name of the races data: one root, "Race", holding the
    /// race itself (RaceTrack: the iRDS manager, the cars and the TMRCore view, Race/TMRCore),
    /// the race's sub-menus Consumables, HUD, Pause and Results, and the HUD and scene objects
    /// (RaceHud).
    /// </summary>
    public static class RaceScene
    {
        public static readonly string[] Menus = { "Consumables", "HUD", "Pause", "Results" };

        /// <summary>A builder per scene name that the "Races" data names.</summary>
        public static void Register()
        {
            foreach (var scene in SceneNames())
                SceneManager.Builders[scene] = Build;
        }

        public static void Build()
        {
            var root = new GameObject("Race");

            var core = SceneParts.Child(root, "TMRCore");
            var view = RaceTrack.Build(root, core);

            foreach (var name in Menus) SubMenus.SubMenu(root, name);
            EnergyScreens.BuildConsumables(root);

            var quit = SceneParts.Button(root.transform.Find("Pause").gameObject, "QuitButton");
            quit.onClick.AddListener(view.ExecuteQuitRace);
            RaceTrack.Wire(root, view);

            RaceHud.Build(root);
        }

        /// <summary>The races' scene names, from the data files in ValueLoaderService's order.</summary>
        private static IEnumerable<string> SceneNames()
        {
            foreach (var file in new[] { "Drivers", "Cars" })
            {
                var races = JSON.Parse((Resources.Load("Settings/" + file) as TextAsset).text)["Races"] as JSONClass;
                if (races == null) continue;
                foreach (var race in races.Childs) yield return race["scene"];
                yield break;
            }
        }
    }
}
