/*
 * Drives a slider from the energy view model, which it takes from the injected EnergyService once
 * that service has one.
 */
using UnityEngine;
using uFrame.IOC;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using ViewModel = uFrame.MVVM.ViewModel;

namespace Draterex
{
    public class EnergyMeterView : EnergyMeterViewBase
    {
        public UnityEngine.UI.Slider energyBar;

        [uFrame.IOC.Inject]
        public EnergyService EnergyService;

        private void Awake()
        {
            if (energyBar == null)
            {
                // Falls back to the first Slider found on this object or its children when none is
                // assigned.
                energyBar = GetComponentInChildren<UnityEngine.UI.Slider>();
            }
   
        }
        public override void EnergyGainedChanged(bool arg1)
        {
            if (!arg1)
            {
                return;
            }
            EnergyMeter.EnergyGained = false;
        }

        public override void EnergyLeftChanged(int arg1)
        {
            // Grows the range so the value is not clamped; for example, with max 5 and left 7,
            // maxValue becomes 7 first.
            if (energyBar != null && energyBar.maxValue < arg1)
            {
                energyBar.maxValue = arg1;
            }
            if (energyBar != null)
                energyBar.value = arg1;
        }

        public override void EnergyMaxChanged(int arg1)
        {
            if (energyBar != null)
            {
                energyBar.maxValue = arg1;
       
            }
        }
        public override void KernelLoaded()
        {
            base.KernelLoaded();
            SetViewModel();
        }

        void SetViewModel()
        {
            if(EnergyService.EnergyMeter == null)
            {
                // Retries every 0.1 seconds until the service has a meter; Invoke finds the method
                // by its name, so renaming it breaks the retry.
                Invoke("SetViewModel", .1f);
                return;
            }
            this.ViewModelObject = EnergyService.EnergyMeter;
        }
    }
}
