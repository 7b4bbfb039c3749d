namespace Draterex
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The race list: asks for the available races once the kernel is loaded and shows a card
    /// (a copy of racePrefab under raceContainer) per race.
    /// </summary>
    public class RaceManagerView : RaceManagerViewBase
    {
        public RaceView racePrefab;

        public Transform raceContainer;

        private Dictionary<RaceViewModel, RaceView> _cards = new Dictionary<RaceViewModel, RaceView>();

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            ExecuteGetAvailableRaces();
        }

        public override void RacesOnAdd(RaceViewModel arg1)
        {
            base.RacesOnAdd(arg1);

            // The copy is bound, then switched on in case the prefab is off, so it starts with
            // this race's model.
            var card = Instantiate(racePrefab);
            card.name = arg1.Name;
            card.transform.SetParent(raceContainer);
            card.ViewModelObject = arg1;
            card.gameObject.SetActive(true);
            _cards[arg1] = card;
        }

        public override void RacesOnRemove(RaceViewModel arg1)
        {
            base.RacesOnRemove(arg1);

            RaceView card;
            if (_cards.TryGetValue(arg1, out card))
            {
                _cards.Remove(arg1);
                Destroy(card.gameObject);
            }
        }
    }
}
