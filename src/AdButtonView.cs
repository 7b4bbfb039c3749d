/*
 * Drives a rewarded-ad button that either refills energy or unlocks a boost, depending on
 * adFunction. Awake wires a pointer-click entry on the required EventTrigger to ExecuteRequestAd.
 * KernelLoaded then waits until the injected AdService exists before subscribing to ad
 * availability and, for energy, to energy changes. Availability and need are held in _available
 * and _isNeeded, which CheckStatus and AdAvailableChanged turn into visibility and
 * interactability. Each request subscribes a success handler on AdService that removes itself once
 * a result arrives.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Draterex
{
    [RequireComponent(typeof(EventTrigger))]
    public class AdButtonView : AdButtonViewBase
    {
        public AdFunction adFunction;
        public GameObject availableText;
        public Button adButton;
        public GameObject buttonMask;
        public GameObject successText;
        public bool debug = false;
        /// <summary>
        /// _available caches the last availability report. _isNeeded is true while watching an ad
        /// would still grant something: energy is not full, or the boost ad has not been watched
        /// yet.
        /// </summary>
        bool _available;
        bool _isNeeded;

        /// <summary>
        /// Set after a successful ad so that AdAvailableChanged keeps the object hidden; OnDisable
        /// clears it.
        /// </summary>
        bool initiated;

        System.IDisposable coreDisposable;
        [uFrame.IOC.Inject]
        [HideInInspector]
        public AdService AdService;

        [HideInInspector]
        [uFrame.IOC.Inject]
        public EnergyService EnergyService;

        [uFrame.IOC.Inject("ConsumableManager")]
        [HideInInspector]
        public ConsumableManagerViewModel ConsumableManager;

        public enum AdFunction
        {
            Energy,
            Boost
        }

        delegate void TriggerFunction();

        EventTrigger trigger;
        public bool limitedByEnergy;

        public AdButtonView()
        {
            limitedByEnergy = true;
        }

        /// <summary>
        /// Reuses an entry for the event type if one already exists instead of adding a second one.
        /// Does nothing if Awake found no EventTrigger.
        /// </summary>
        private void AddTriggerEvent(EventTriggerType triggerType, TriggerFunction function)
        {
            if (trigger == null)
                return;
            var entry = trigger.triggers.Find(trig => trig.eventID == triggerType);
            if (entry != null)
            {
                entry.callback.AddListener((eventData) =>
                {
                    function();
                });
            }
            else
            {
                var triggerEvent = new EventTrigger.Entry();
                triggerEvent.eventID = triggerType;
                triggerEvent.callback.AddListener((eventData) =>
                {
                    function();
                });
                trigger.triggers.Add(triggerEvent);
            }
            
        }
        void Awake()
        {
            if (debug)
                print("Getting adbutton");
            if (adButton == null)
                adButton = GetComponent<Button>();

            trigger = GetComponent<EventTrigger>();

            AddTriggerEvent(EventTriggerType.PointerClick, ExecuteRequestAd);
        }



        protected override IEnumerator Start()
        {        
            return base.Start();
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            CheckAdService();
        }

        /// <summary>
        /// Injection may not have happened yet when the kernel reports it has loaded, so this
        /// reschedules itself every 0.1 seconds until AdService is set. Subscriptions are added
        /// only after that point.
        /// </summary>
        void CheckAdService() { 
            if (AdService == null)
            {
                Invoke("CheckAdService", 0.1f);
                if (debug)
                    print("adservice not available");
                return;
            }
            AdService.onAdsAvailability += OnAdsAvailable;
            
            AdService.CanWatchAd();

            // Energy buttons are masked while energy is full. Boost buttons start unmasked, and
            // whether they are needed comes from whether the boost ad was already watched.
            if (adFunction == AdFunction.Energy)
            {
                
                EnergyService.OnEnergyChange += EnergyFull;
                // Applies the current energy state immediately so the button is correct before any
                // change event arrives.
                EnergyFull(EnergyService.IsEnergyFull);
            }
            else if (adFunction == AdFunction.Boost)
            {
                buttonMask.SetActive(false);
                _isNeeded = !ConsumableManager.AdWatched;
            }
        }

        /// <summary>
        /// Example: with isFull true the mask is shown and _isNeeded becomes false. If ads are
        /// available, the button stays visible but cannot be clicked, and availableText is hidden.
        /// </summary>
        private void EnergyFull(bool isFull)
        {
            if (debug)
                Debug.Log("Energy full:" + isFull);
            buttonMask.SetActive(isFull);
            _isNeeded = !isFull;

            CheckStatus();
            adButton.interactable = _isNeeded;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Resets the success state each time the button is enabled: the success text is hidden
            // and the object stays active.
            OnAdSuccess(false);
            
            if (AdService != null)
                AdService.CanWatchAd();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            initiated = false;
            
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Gone before injection, it has attached nothing.
            if (AdService == null)
                return;
            // Removes what CheckAdService attached; the energy handler is attached only for the
            // Energy function.
            AdService.onAdsAvailability -= OnAdsAvailable;
            if (adFunction == AdFunction.Energy)
            {
                EnergyService.OnEnergyChange -= EnergyFull;
            }
            if (coreDisposable != null)
            {
                coreDisposable.Dispose();
            }
        }



        
        void OnAdsAvailable(bool available)
        {
            
            if (debug) 
                print("ad available: " + available);
            // Stores availability on AdButton as well as in _available.
            AdButton.AdAvailable = available;
            _available = available;
        }

        void OnAdSuccess(bool success)
        {
            if (debug)
                print("ad success: " + success);
            if (successText != null)
                successText.SetActive(success);


            // On success the button treats ads as unavailable, marks itself initiated and
            // deactivates its object. On failure it stays active.
            if (success)
            {
                OnAdsAvailable(false);
                initiated = true;
            }
            gameObject.SetActive(!success);

            
        }

        void CheckStatus()
        {
            if (debug)
                Debug.LogFormat("ad available: {0}, needed: {1}", _available, _isNeeded);
            // Example: _available true and _isNeeded false shows the button but hides
            // availableText. _available false hides both.
            if (_available)
            {
                gameObject.SetActive(true);
                if (availableText != null)
                    availableText.SetActive(_isNeeded);
            }

            else
            {
                gameObject.SetActive(false);
                if (availableText != null)
                    availableText.SetActive(false);
            }
        }

        

        public override void AdAvailableChanged(bool arg1)
        {
            if (availableText != null)
                availableText.SetActive(arg1);
            adButton.interactable = _isNeeded;
            // Hidden when ads are unavailable, or when an ad has succeeded since the last disable.
            gameObject.SetActive(arg1 && !initiated);
            

        }

        public override void ExecuteRequestAd()
        {
            if (debug)
                Debug.Log("is needed: " + _isNeeded);
            // Clicks are ignored while the ad is not needed. The success handler is attached
            // before the base request is issued, so it is in place when the result is reported.
            if (_isNeeded)
            {
                if (adFunction == AdFunction.Energy)
                {
                    AdService.onAdSuccess += OnEnergyAd;
                }
                else if (adFunction == AdFunction.Boost)
                {
                    AdService.onAdSuccess += OnBoostAd;
                }
                base.ExecuteRequestAd();
            }
        }

        /// <summary>
        /// Grants energy only on success, then detaches itself so that later ad results do not
        /// trigger it.
        /// </summary>
        void OnEnergyAd(bool success)
        {
            if (success)
            {
                EnergyService.GainEnergy(true);
            }
            AdService.onAdSuccess -= OnEnergyAd;
        }

        void OnBoostAd(bool success)
        {
            if (success)
            {
                ConsumableManager.AdWatched = true;
            }
            // Recomputed from ConsumableManager rather than from success, so a failed ad after an
            // earlier success still leaves the button disabled.
            _isNeeded = !ConsumableManager.AdWatched;

            buttonMask.SetActive(success);
            adButton.interactable = _isNeeded;

            AdService.onAdSuccess -= OnBoostAd;
        }
    }
}
