/*
 * Binds this icon to the view model that the injected consumable service returns for
 * consumableName, and logs selection attempts when debug is set before using the base command
 * path.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.Attributes;
using uFrame.IOC;

namespace Draterex
{
    public class ConsumableIcon : ConsumableIconBase
    {
        [Inject]
        public ConsumableService ConsumableService;

        public bool debug;

        public string consumableName;

        public override void KernelLoaded()
        {
            base.KernelLoaded();

            SetViewModel();
        }

        void SetViewModel()
        {
            // Injection may not have happened yet, so the lookup retries itself every tenth of a
            // second until the service is present.
            if (ConsumableService == null)
            {
                Invoke("SetViewModel", 0.1f);
                return;
            }
            ViewModelObject = ConsumableService.GetConsumable(consumableName);
        }

        public override void ExecuteTrySelectConsumable()
        {
            if (debug)
            {
                Debug.Log("Try to select " + name);
            }
            base.ExecuteTrySelectConsumable();
        }
    }
}
