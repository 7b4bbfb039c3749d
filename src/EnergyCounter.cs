/*
 * Shows energy as a "left/max" text, a mm:ss countdown to the next gain, and either a full-energy
 * label or the timer label. The overrides store left and max in the base fields, so the label
 * choice can compare them.
 */
using UnityEngine;
using uFrame.IOC;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using ViewModel=uFrame.MVVM.ViewModel;

namespace Draterex
{
    public class EnergyCounter : EnergyCounterBase
    {
        public UnityEngine.UI.Text energyTimer;

        public UnityEngine.UI.Text energyCounter;

        public GameObject EnergyFullText;

        public GameObject EnergyCounterLabel;

        public GameObject EnergyTimerLabel;

        public override void EnergyMaxChanged(int arg1)
        {
            _EnergyMax = arg1;
            UpdateEnergyCounter();
        }

        public override void EnergyLeftChanged(int arg1)
        {
            _EnergyLeft = arg1;
            UpdateEnergyCounter();
            // The labels compare the stored fields, so _EnergyMax must already hold the current
            // maximum; it changes only when EnergyMaxChanged runs.
            if (_EnergyLeft != _EnergyMax)
            {
                EnergyFullText.SetActive(false);
                EnergyTimerLabel.SetActive(true);
            }
            else
            {
                EnergyTimerLabel.SetActive(false);
                EnergyFullText.SetActive(true);
            }
        }

        private void UpdateEnergyCounter()
        {
            if (energyCounter != null)
            {
                // Reads the bound view model rather than the stored fields; for example, 3 left of
                // 5 gives "3/5".
                energyCounter.text = string.Format("{0}/{1}", EnergyMeter.EnergyLeft, EnergyMeter.EnergyMax);
            }
        }

        public override void TimeUntilGainChanged(int arg1)
        {
            // While the object is hidden the timer text is not written, so it keeps its last value
            // until a change arrives while active.
            if (!this.gameObject.activeInHierarchy)
            {
                return;
            }
            // Splits total seconds: 125 gives minutes 2 and seconds 5, shown as "02:05"; "00" pads
            // to two digits but does not cap, so 6000 gives "100:00".
            var minutes = Mathf.FloorToInt(arg1 / 60f);
            var seconds = arg1 - minutes * 60;
            var timerValue = string.Format("{0}:{1}", minutes.ToString("00"), seconds.ToString("00"));

            if (energyTimer != null)
            {
                energyTimer.text = timerValue;
            }
        }

        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            base.Bind();
        }
    }
}
