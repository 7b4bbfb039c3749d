/*
 * A button that opens a link and grants a one-time reward for it, keyed by the button's Tag. Awake
 * hooks ButtonPressed to pointer clicks on the EventTrigger. It then polls until the core service
 * is injected and reads whether the tag was already rewarded.
 */
namespace Draterex
{
    using uFrame.MVVM;
    using PathologicalGames;
    using UnityEngine;
    using UnityEngine.EventSystems;

    [RequireComponent(typeof(EventTrigger))]
    public class RewardedLinkButtonView : RewardedLinkButtonViewBase
    {
        [uFrame.IOC.Inject, HideInInspector]
        public TMRCoreService TMRCoreService;

        private EventTrigger trigger;
        // Use this for initialization
        void Awake()
        {
            trigger = GetComponent<EventTrigger>();
            AddTriggerEvent(EventTriggerType.PointerClick, new TriggerFunction(ButtonPressed));
            WaitForService();
        }

        void WaitForService()
        {
            if (TMRCoreService == null)
            {
                // Injection may not be done by Awake, so this polls every 0.1 s until the service
                // is set.
                Invoke("WaitForService", 0.1f);
                return;
            }
            RewardedLinkButton.Rewarded = TMRCoreService.LinkRewarded(RewardedLinkButton.Tag);
        }

        private delegate void TriggerFunction();

        void AddTriggerEvent(EventTriggerType triggerType, TriggerFunction function)
        {
            if (trigger == null)
            {
                return;
            }

            // An existing entry for the same event type gets the new listener, so no duplicate
            // entry is made; otherwise a new entry is created and registered.
            var entry = trigger.triggers.Find(trig => (trig.eventID == triggerType));
            if (entry != null)
            {
                entry.callback.AddListener(eventData => function.Invoke());
            }
            else
            {
                entry = new EventTrigger.Entry();
                entry.eventID = triggerType;
                entry.callback.AddListener(eventData => function.Invoke());
                trigger.triggers.Add(entry);
            }
        }

        private void ButtonPressed()
        {
            Application.OpenURL(RewardedLinkButton.URL);
            // The URL opens on every click, but the reward is granted only while Rewarded is
            // false; afterwards Rewarded is read back from the service, not set directly.
            if (RewardedLinkButton.Rewarded)
                return;

            TMRCoreService.RewardLink(RewardedLinkButton.Tag);
            RewardedLinkButton.Rewarded = TMRCoreService.LinkRewarded(RewardedLinkButton.Tag);
        }

    }
}
