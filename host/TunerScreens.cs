using Draterex;
using PathologicalGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Tuners, track record and rewarded link in the menu scene.
    /// Menu/Garage/Tuners: the carousel (ScrollRectSnap, its drag wired to StartDrag/EndDrag) with a
    /// card per tuner, CardSpacing apart (Tuners/&lt;tunerID&gt;: TunerDataView, names, the four stats,
    /// its Lock; a tap asks for more info).
    /// Menu/Garage/TunerSlots: the TunerManagerView's lock per tuner slot (TunerSlots/&lt;tunerID&gt;).
    /// Menu/Tuner Info: the detail pop-up (Details: TunerExtraDataView, extra info, names, card
    /// container, LinkButton → OpenLink).
    /// Menu/Garage/TunerRace: the tuner race offer card (tap → ExecuteSelectRace).
    /// Menu/Garage/RewardedLink: the rewarded link button. Menu/Race Select/TrackRecord: the track
    /// record. Menu/Pools: the pools "Menu" and "TunerCards", each holding the prefab "TunerCard".
    /// </summary>
    public static class TunerScreens
    {
        public static readonly string[] Tuners = { "tuner1", "tuner2" };

        public const float CardSpacing = 400f;

        public const string LinkUrl = "https://example.com/follow";
        public const string LinkTag = "follow";

        public static void Build(GameObject menuRoot)
        {
            var garage = SceneParts.FindOrChild(menuRoot, "Garage");
            Pools(menuRoot);
            var scroll = Carousel(garage);
            Details(menuRoot, scroll);
            TunerRace(garage);
            RewardedLink(garage);

            var record = SceneParts.Add<TrackRecordView>(SceneParts.FindOrChild(menuRoot, "Race Select"), "TrackRecord");
            SceneParts.Fill(record);
        }

        private static ScrollRectSnap Carousel(GameObject garage)
        {
            var list = SceneParts.Child(garage, "Tuners");
            list.SetActive(false);
            var scroll = list.AddComponent<ScrollRectSnap>();
            var drag = list.AddComponent<EventTrigger>();
            foreach (var (id, action) in new (EventTriggerType, System.Action)[] { (EventTriggerType.BeginDrag, scroll.StartDrag), (EventTriggerType.EndDrag, scroll.EndDrag) })
            {
                var entry = new EventTrigger.Entry { eventID = id };
                entry.callback.AddListener(_ => action());
                drag.triggers.Add(entry);
            }
            var manager = SceneParts.Add<TunerManagerView>(garage, "TunerSlots");
            scroll.bttn = new Button[Tuners.Length];
            for (int i = 0; i < Tuners.Length; i++)
            {
                var button = SceneParts.Button(list, Tuners[i]);
                button.transform.localPosition = new Vector3(i * CardSpacing, 0, 0);
                StatLabels(button.gameObject);
                var card = button.gameObject.AddComponent<TunerDataView>();
                card.tunerID = Tuners[i];
                card.scrollManager = scroll;
                card.lockObject = SceneParts.Text(button.gameObject, "Lock", "Locked").gameObject;
                SceneParts.Fill(card);
                button.onClick.AddListener(card.ShowMoreInfo);
                scroll.bttn[i] = button;
                manager.Locks.Add(SceneParts.Text(manager.gameObject, Tuners[i], "Locked").gameObject);
            }
            list.SetActive(true);
            return scroll;
        }

        private static void Details(GameObject menuRoot, ScrollRectSnap scroll)
        {
            var menu = SubMenus.SubMenu(menuRoot, "Tuner Info");
            var details = SceneParts.Child(menu, "Details");
            details.SetActive(false);
            var view = details.AddComponent<TunerExtraDataView>();
            view.scrollRect = scroll;
            view.extraInfoLabels.Add(SceneParts.Text(details, "extraInfo"));
            SceneParts.Fill(view);
            SceneParts.Button(details, "LinkButton").onClick.AddListener(view.OpenLink);
            details.SetActive(true);
        }

        private static void TunerRace(GameObject garage)
        {
            var card = SceneParts.Button(garage, "TunerRace");
            var view = card.gameObject.AddComponent<TunerRaceView>();
            foreach (var prize in new[] { "firstPrize", "secondPrize", "thirdPrize" })
                view.rewardsList.Add(SceneParts.Text(card.gameObject, prize));
            SceneParts.Fill(view);
            card.onClick.AddListener(view.ExecuteSelectRace);
        }

        private static void RewardedLink(GameObject garage)
        {
            var button = SceneParts.Child(garage, "RewardedLink");
            button.SetActive(false);
            button.AddComponent<Image>();
            button.AddComponent<EventTrigger>();
            var view = button.AddComponent<RewardedLinkButtonView>();
            view._URL = LinkUrl;
            view._Tag = LinkTag;
            SceneParts.Text(button, "Label", "Follow us for a reward");
            button.SetActive(true);
        }

        /// <summary>
        /// The pools "Menu" and "TunerCards", each with a tuner card prefab (switched off): the
        /// card picture, and in "TunerCards" the card with its stat texts.
        /// </summary>
        private static void Pools(GameObject menuRoot)
        {
            var pools = SceneParts.Child(menuRoot, "Pools");
            foreach (var name in new[] { "Menu", "TunerCards" })
            {
                var pool = SceneParts.Add<SpawnPool>(pools, name);
                var prefab = SceneParts.Add<Image>(pool.gameObject, "TunerCard").gameObject;
                // The race card's stat texts in the order of the tuner race's stats.
                if (name == "TunerCards") StatLabels(prefab, "tmr_aero_stat", "tmr_weight_stat", "tmr_engine_stat", "tmr_tires_stat");
                prefab.SetActive(false);
                pool.prefabs.Add(prefab.transform);
            }
        }

        /// <summary>A tuner card's stat texts, by default in the order engine, tires, weight, aero.</summary>
        private static void StatLabels(GameObject card, params string[] stats)
        {
            var numbers = SceneParts.Child(SceneParts.Child(SceneParts.Child(card, "tuners"), "tmr_stats_bg"), "upgrade numbers");
            if (stats.Length == 0) stats = new[] { "tmr_engine_stat", "tmr_tires_stat", "tmr_weight_stat", "tmr_aero_stat" };
            foreach (var stat in stats)
                SceneParts.Text(numbers, stat);
        }
    }
}
