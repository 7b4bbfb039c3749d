/*
 * Turns a UI button into a hold-to-accelerate control for the player's racer. Awake registers
 * pointer-down and pointer-up entries on the required EventTrigger. Once the kernel is loaded and
 * the object is active, SetRacer checks every 0.1 seconds until TMRCoreService has a player racer,
 * then binds to it and switches it to manual throttle. Pressing writes throttleValue to the
 * racer's Throttle, and releasing writes 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Invert.Core.GraphDesigner;
using uFrame.MVVM;
using uFrame.IOC;

namespace Draterex
{
    [RequireComponent(typeof(EventTrigger))]
    public class ThrottleButton : ThrottleButtonBase
    {
        public Button throttleButton;
        /// <summary>
        /// Written to the racer's Throttle while the button is held.
        /// </summary>
        public float throttleValue;
        [Inject]
        public TMRCoreService TMRCoreService;

        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            base.Bind();
        }

        void Awake()
        {
            var trigger = this.GetComponent<EventTrigger>();

            var pointerDown = new EventTrigger.Entry();
            pointerDown.eventID = EventTriggerType.PointerDown;
            pointerDown.callback.AddListener((eventData) =>
            {
                ButtonDown();
            });
            trigger.triggers.Add(pointerDown);

            var pointerUp = new EventTrigger.Entry();
            pointerUp.eventID = EventTriggerType.PointerUp;
            pointerUp.callback.AddListener((eventData) =>
            {
                ButtonUp();
            });
            trigger.triggers.Add(pointerUp);
        }

        void SetRacer()
        {
            if (TMRCoreService.Player != null)
            {
                Debug.Log("Manual driving");
                ViewModelObject = TMRCoreService.Player;
                // Manual throttle is switched on only here, once the binding is made.
                Racer.ManualThrottle = true;
            }
            else
            {
                // The player racer is set by the race view's StartRace, so this keeps retrying
                // until it exists.
                Invoke("SetRacer", 0.1f);
            }
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();
          
            // An object that is inactive at this point never starts the check.
            if (gameObject.activeSelf)
            {
                Invoke("SetRacer", 0.1f);
            }
        }

        void ButtonDown()
        {
            Racer.Throttle = throttleValue;
        }

        void ButtonUp()
        {
            Racer.Throttle = 0;
        }
    }
}
