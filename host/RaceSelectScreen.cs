using Draterex;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The race list of the menu scene (Menu/Race Select/Races): a RaceManagerView with its card,
    /// a RaceView whose texts RaceView fills and whose button selects the race. The card is kept
    /// switched off; the view shows a copy of it per race, named after the race.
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

            var card = SceneParts.Child(list, "RaceCard");
            card.SetActive(false);
            var raceView = SceneParts.Fill(card.AddComponent<RaceView>());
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
