using Draterex;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The race list of the menu scene (Menu/Race Select/Races): a RaceManagerView with its card,
    /// a RaceView whose texts RaceView fills (after the captions the card holds) and whose button
    /// selects the race. The card stands under a switched-off holder, as a prefab out of the
    /// scene; the view shows a copy of it per race, named after the race.
    /// </summary>
    public static class RaceSelectScreen
    {
        public static void Build(GameObject menuRoot)
        {
            var raceSelect = SceneParts.FindOrChild(menuRoot, "Race Select");

            var list = SceneParts.Child(raceSelect, "Races");
            list.SetActive(false);
            var view = list.AddComponent<RaceManagerView>();
            view.raceContainer = list.transform;

            // Like a prefab asset: switched on, but out of the scene's play (under a switched-off holder).
            var prefabs = SceneParts.Child(list, "Prefabs");
            prefabs.SetActive(false);
            var card = SceneParts.Child(prefabs, "RaceCard");
            var raceView = SceneParts.Fill(card.AddComponent<RaceView>());
            raceView.competitorText.text = "Rivals:";
            raceView.sceneNameText.text = "Track:";
            raceView.difficultyColors.Add(Color.green);
            raceView.difficultyColors.Add(Color.yellow);
            raceView.difficultyColors.Add(Color.red);
            card.AddComponent<UnityEngine.UI.Image>();
            card.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(raceView.ExecuteSelectRace);
            view.racePrefab = raceView;
            list.SetActive(true);
        }
    }
}
