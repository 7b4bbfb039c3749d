/*
 * Copies the bound throttle values onto the SpeedOverride on the same object. Once the kernel
 * loads, it polls until the core service has a player and then binds that player as its view
 * model.
 */
namespace Draterex
{
    using uFrame.MVVM;
    using UnityEngine;

    [RequireComponent(typeof(SpeedOverride))]
    public class RacerThrottle : RacerThrottleBase
    {

        [uFrame.IOC.Inject]
        public TMRCoreService TMRCoreService;

        private SpeedOverride speedComponent;

        private void Awake()
        {
            speedComponent = this.GetComponent<SpeedOverride>();
            
        }

        public override void ThrottleChanged(float arg1)
        {
            speedComponent.throttle = arg1;
        }

        public override void ManualThrottleChanged(bool arg1)
        {
            // Manual throttle turns off both automatic throttle and automatic braking, and
            // switching back turns both on again; changeStats is set in either case.
            speedComponent.autoThrottle = !arg1;
            speedComponent.autoBrake = !arg1;
            speedComponent.changeStats = true;
        }

        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            base.Bind();
        }

        void SetRacer()
        {
            if (TMRCoreService.Player != null)
            {
                this.ViewModelObject = TMRCoreService.Player;
            }
            else
            {
                // Retries every 0.1 s with no limit until Player exists; Invoke finds the method
                // by this name string.
                Invoke("SetRacer", 0.1f);
            }
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            Invoke("SetRacer", 0.1f);
        }
    }
}
