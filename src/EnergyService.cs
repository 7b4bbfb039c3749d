/*
 * Keeps the player's energy count, regenerates one unit per five minutes of real time, and mirrors
 * the count, maximum and countdown into the EnergyMeter view model. The last gain time and the
 * count are saved through ES2 in one file under two tags, so regeneration continues across
 * sessions. KernelLoaded restores or initializes this state, and ConsumeEnergy and GainEnergy
 * change it. While energy is below maximum, Update polls GetTimeLeft about once a second. The
 * maximum is 10, or 15 once the purchase service reports the upgrade item bought, and it is
 * rechecked whenever a purchase finishes.
 */
using System;
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.Attributes;
using uFrame.IOC;
using uFrame.Kernel;

namespace Draterex
{
    public class EnergyService : EnergyServiceBase
    {
        private const string _fileName = "time";

        private const string energyIncreaseItem = "gastank";

        /// <summary>
        /// Minutes per regenerated unit; GetTimeLeft converts this to 300 seconds for the
        /// countdown.
        /// </summary>
        private const int gainTime = 5;

        [HideInInspector]
        [Inject]
        public AdService AdService;

        private int _energyLeft;

        private int _energyMax = 10;

        private int _timeLeftUntilGain;

        [Inject]
        [HideInInspector]
        public PurchaseService PurchaseService;

        private DateTime _previousGainTime;

        private bool _updateTime;

        public bool debug;

        /// <summary>
        /// Invoked with false just before energy is spent, and with true when energy reaches
        /// maximum.
        /// </summary>
        public EnergyFull OnEnergyChange;

        [Inject("EnergyMeter")]
        public EnergyMeterViewModel EnergyMeter;

        private float updateTimer;

        public int TimeUntilEnergyGain
        {
            get
            {
                return _timeLeftUntilGain;
            }

            set
            {
            }
        }

        public int EnergyLeft
        {
            get
            {
                return _energyLeft;
            }

            set
            {
            }
        }

        public int EnergyMax
        {
            get
            {
                return _energyMax;
            }

            set
            {
            }
        }

        public bool IsEnergyFull
        {
            get
            {
                return _energyMax == _energyLeft;
            }

            set
            {
            }
        }

        /// <summary>
        /// The maximum is read from purchases first, so both the meter and a first-run refill use
        /// it. With no saved time, the player starts full and the current UTC time is stored as the
        /// last gain.
        /// </summary>
        public override void KernelLoaded()
        {
            base.KernelLoaded();

            PurchaseService.onPurchaseFinished += CheckEnergy;

            CheckEnergyIncrease();

            if (EnergyMeter == null)
            {
                EnergyMeter = this.CreateViewModel<EnergyMeterViewModel>();
            }

            EnergyMeter.EnergyMax = _energyMax;
            
            if (ES2.Exists(_fileName + "?tag=time"))
            {
                _previousGainTime = DateTime.Parse(ES2.Load<string>(_fileName + "?tag=time"));
                _energyLeft = ES2.Load<int>(_fileName + "?tag=nrg");
            }
            else
            {
                _energyLeft = _energyMax;
                SetPreviousEnergyGainTime(0, 0);
            }

            EnergyMeter.EnergyLeft = _energyLeft;

            if (_energyLeft < _energyMax)
            {
                _updateTime = true;
                updateTimer = 0;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            PurchaseService.onPurchaseFinished -= CheckEnergy;
        }

        /// <summary>
        /// When a finished purchase changes the maximum, for example from 10 to 15, GainEnergy(15)
        /// is clamped to 15 and refills energy completely.
        /// </summary>
        private void CheckEnergy(bool success = false)
        {
            var oldMax = _energyMax;

            CheckEnergyIncrease(success);
            EnergyMeter.EnergyMax = _energyMax;
            if (oldMax != _energyMax)
            {
                GainEnergy(_energyMax);
            }
        }

        private void CheckEnergyIncrease(bool success = false)
        {
            _energyMax = !PurchaseService.CheckPurchase(energyIncreaseItem) ? 10 : 15;
            
            if (debug)
            {
                Debug.Log("Max energy: " + _energyMax);
            }
        }

        /// <summary>
        /// Spending resets the last gain time to now, so the five-minute countdown restarts on
        /// every spend, and the count saved inside that call is already reduced. When fewer than
        /// amount units remain, nothing changes and the result is false.
        /// </summary>
        public bool ConsumeEnergy(int amount = 1)
        {
            if (_energyLeft >= amount)
            {
                if (OnEnergyChange != null)
                {
                    OnEnergyChange(false);
                }
                _energyLeft -= amount;

                SetPreviousEnergyGainTime(0,0);

                EnergyMeter.EnergyLeft = _energyLeft;

                if (!_updateTime)
                {
                    _updateTime = true;
                    updateTimer = 0;
                }

                return true;
            }

            return false;
        }

        public int TimeLeft
        {
            get { return _timeLeftUntilGain; }
        }

        /// <summary>
        /// Stores UtcNow shifted by the offsets, then saves both that time and the current count,
        /// so every caller also persists energy.
        /// </summary>
        private void SetPreviousEnergyGainTime(int offsetMinutes = 0, int offsetSecond = 0)
        {
            _previousGainTime = DateTime.UtcNow;

            _previousGainTime = _previousGainTime.AddMinutes(offsetMinutes).AddSeconds(offsetSecond);

            ES2.Save(_previousGainTime.ToString(), _fileName + "?tag=time");
            ES2.Save(_energyLeft, _fileName + "?tag=nrg");
        }

        public void GainEnergy(bool success)
        {
            if (success)
            {
                GainEnergy();
            }
        }

        /// <summary>
        /// The result is clamped to 0 through the maximum, so gaining 15 from 3 with a maximum of
        /// 10 ends at 10. Reaching the maximum fires the full callback and stops polling.
        /// </summary>
        private void GainEnergy(int energy = 1)
        {
            if (debug)
            {
                Debug.Log("Gain energy: " + energy);
            }

            _energyLeft = Mathf.Clamp(_energyLeft + energy, 0, _energyMax);
            EnergyMeter.EnergyLeft = _energyLeft;
            EnergyMeter.EnergyGained = true;
            SetPreviousEnergyGainTime(0,0);
            if (_energyLeft == _energyMax)
            {
                if (OnEnergyChange != null)
                {
                    OnEnergyChange(true);
                }
                if (timeDisposable != null)
                {
                    timeDisposable.Dispose();
                }
                _updateTime = false;
            }
        }

        /// <summary>
        /// If more than a day has passed since the last gain, energy refills fully. Otherwise, take
        /// 12 min 20 s elapsed: lifesGained is 2, and if more than 2 units are missing the
        /// countdown is 300 - (12 - 10)*60 - 20 = 160 s. Two units are then gained, and the last
        /// gain time is set to now minus 140 s, which is 740 s elapsed minus the 600 s used.
        /// </summary>
        private void GetTimeLeft()
        {
            if (_energyLeft == _energyMax)
            {
                return;
            }
            var timeSpan = DateTime.UtcNow - _previousGainTime;

            if(timeSpan.Days > 0)
            {
                GainEnergy(_energyMax);
                return;
            }
            else
            {
                var defaultTimer = gainTime * 60;
                var timePassedInMinutes = timeSpan.TotalMinutes;
                var lifesGained = Mathf.FloorToInt((float)(timePassedInMinutes / gainTime));

                if ((_energyMax - _energyLeft) > lifesGained)
                {
                    _timeLeftUntilGain = defaultTimer - ((int)timePassedInMinutes - (lifesGained * gainTime)) * 60 - timeSpan.Seconds;
                    EnergyMeter.TimeUntilGain = _timeLeftUntilGain;
                }

                if (lifesGained > 0)
                {
                    GainEnergy(lifesGained);
                    // The part of the next interval already waited is kept.
                    SetPreviousEnergyGainTime(0, -(int)(timeSpan.TotalSeconds - lifesGained * defaultTimer));
                }
            }

            if (debug)
            {
                Debug.Log("Get time left: " + _timeLeftUntilGain);
            }
        }

        private IDisposable timeDisposable;

        /// <summary>
        /// Adds up frame time and calls GetTimeLeft once the total reaches one second, then starts
        /// over, so the check runs about once per second.
        /// </summary>
        private void Update()
        {
            if (_updateTime)
            {
                updateTimer += Time.deltaTime;
                if (updateTimer >= 1)
                {
                    GetTimeLeft();
                    updateTimer = 0;
                }
            }
        }

        public delegate void EnergyFull(bool isFull);
    }
}
