/*
 * Shows one tuner's card in a snapping scroll list, with its car and tuner names, stat numbers and
 * a lock. Awake collects the stat labels and starts WaitForService, which retries every 0.1
 * seconds until RaceManagerService is injected. It then reads whether the tuner is unlocked, binds
 * the tuner's data and fills in the stats. ShowMoreInfo asks for the detail view only for a
 * focused, unlocked card.
 */
using uFrame.IOC;
using UnityEngine;
using Invert.Core.GraphDesigner;
using System.Collections.Generic;
using UnityEngine.UI;
using PathologicalGames;

namespace Draterex
{
    public class TunerDataView : TunerDataViewBase
    {
        /// <summary>
        /// Key for both the unlock check and the data lookup. TunerExtraDataView also reads it from
        /// the focused scroll button.
        /// </summary>
        public string tunerID;

        [Inject, HideInInspector]
        public RaceManagerService RaceManagerService;

        private Button button;

        public Text carNameLabel;
        public Text tunerNameLabel;

        public ScrollRectSnap scrollManager;

        public GameObject lockObject;
        private bool unlocked;

        public List<Text> tunerStatLabels = new List<Text>();

        void Awake()
        {
            button = GetComponent<Button>();

            // Filled from these child paths only when none were set in the inspector. Label i
            // shows CarStats[i], so the order here is engine, tires, weight, aero.
            if (tunerStatLabels.Count == 0)
            {
                tunerStatLabels.Add(transform.FindChild("tuners/tmr_stats_bg/upgrade numbers/tmr_engine_stat").GetComponent<Text>());
                tunerStatLabels.Add(transform.FindChild("tuners/tmr_stats_bg/upgrade numbers/tmr_tires_stat").GetComponent<Text>());
                tunerStatLabels.Add(transform.FindChild("tuners/tmr_stats_bg/upgrade numbers/tmr_weight_stat").GetComponent<Text>());
                tunerStatLabels.Add(transform.FindChild("tuners/tmr_stats_bg/upgrade numbers/tmr_aero_stat").GetComponent<Text>());
            }

            WaitForService();
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();
        }

        private void WaitForService()
        {
            if (RaceManagerService == null)
            {
                Invoke("WaitForService", 0.1f);
                return;
            }

            unlocked = RaceManagerService.GetTunerUnlocked(tunerID);
            if (lockObject != null)
            {
                // The lock object stays visible while the tuner is locked.
                lockObject.SetActive(!unlocked);
            }

            ViewModelObject = RaceManagerService.GetTunerData(tunerID);
            SetStatNumbers();
        }

        public override void CarNameChanged(string arg1)
        {
            if(carNameLabel != null)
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

        void SetStatNumbers()
        {
            for (var i = 0; i < tunerStatLabels.Count; i++)
            {
                // CarStats needs at least as many entries as there are labels.
                tunerStatLabels[i].text = TunerData.CarStats[i].ToString();
            }
        }

        public void ShowMoreInfo()
        {
            // Needs a scroll manager, this card's button in focus and the tuner unlocked;
            // otherwise the tap does nothing.
            if (scrollManager != null && scrollManager.CheckFocus(button) && unlocked)
            {
                ExecuteShowMoreInfo();
            }
        }
    }
}
