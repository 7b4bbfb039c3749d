/*
 * Fills the detail panel for one tuner: its name labels, extra info lines, a link and a card
 * object taken from the "Menu" pool. Each time the panel is enabled, it waits for
 * RaceManagerService and then shows the tuner on the scroll button at minButtonNum. SetTunerData
 * can also switch it to another tuner. The spawned card is returned to the pool when a new one
 * replaces it and when the panel is disabled.
 */
using uFrame.IOC;
using UnityEngine;
using Invert.Core.GraphDesigner;
using System.Collections.Generic;
using UnityEngine.UI;
using PathologicalGames;

namespace Draterex
{
    public class TunerExtraDataView : TunerExtraDataViewBase
    {
        [Inject]
        public RaceManagerService RaceManagerService;

        public Text carNameLabel;
        public Text tunerNameLabel;

        public ScrollRectSnap scrollRect;

        public RectTransform tunerCardContainer;

        /// <summary>
        /// The card currently spawned into tunerCardContainer, or null when none is out.
        /// </summary>
        private RectTransform _tunerCard;

        public List<Text> extraInfoLabels = new List<Text>();

        protected override void OnEnable()
        {
            base.OnEnable();
            waitForService();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            if (_tunerCard != null)
            {
                PoolManager.Pools["Menu"].Despawn(_tunerCard);
                _tunerCard = null;
            }
        }

        private void waitForService()
        {
            // Retrying stops if the panel was hidden before the service arrived; the next OnEnable
            // starts it again.
            if (!gameObject.activeInHierarchy) return;

            if (RaceManagerService == null)
            {
                Invoke("waitForService", 0.1f);
                return;
            }

            // Shows the tuner whose TunerDataView sits on the scroll's button at index
            // minButtonNum.
            SetTunerData(scrollRect.bttn[scrollRect.minButtonNum].GetComponent<TunerDataView>().tunerID);
        }

        public void SetTunerData(string tuner)
        {
            ViewModelObject = RaceManagerService.GetTunerData(tuner);
            SetExtraInfo();
        }

        private void SetExtraInfo()
        {
            for (var i = 0; i < extraInfoLabels.Count; i++)
            {
                // Labels beyond the tuner's info count keep the text they already had.
                if (i < TunerData.ExtraInfo.Count)
                {
                    extraInfoLabels[i].text = TunerData.ExtraInfo[i];
                }
            }

            // The card of a tuner shown before goes back to the pool first.
            if (_tunerCard != null)
                PoolManager.Pools["Menu"].Despawn(_tunerCard);
            _tunerCard = PoolManager.Pools["Menu"].Spawn(TunerData.CardPrefab) as RectTransform;
            // Position and scale are set each time, so the card sits at the container's anchor at
            // unit scale whatever state the pooled instance had.
            _tunerCard.SetParent(tunerCardContainer);
            _tunerCard.anchoredPosition = Vector2.zero;
            _tunerCard.localScale = Vector3.one;
        }

        public override void CarNameChanged(string arg1)
        {
            if (carNameLabel != null)
                carNameLabel.text = arg1;
        }

        public override void FirstNameChanged(string arg1)
        {
            ChangeName();
        }

        public override void SurnameChanged(string arg1)
        {
            ChangeName();
        }

        void ChangeName()
        {
            if (tunerNameLabel != null)
                tunerNameLabel.text = string.Format("{0} {1}", TunerData.FirstName, TunerData.Surname);
        }

        public override void URLChanged(string arg1)
        {
        }

        public void OpenLink()
        {
            // Opens the URL stored on the bound tuner data.
            Application.OpenURL(TunerData.URL);
        }
    }
}
