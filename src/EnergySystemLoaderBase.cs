using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.IOC;


namespace Draterex {
	/// <summary>
	/// This class is used to register any dependencies in your system. It's only
	/// created once when the system is created.
	/// </summary>
	public class EnergySystemLoaderBase : uFrame.Kernel.SystemLoader {
		/// <summary>
		/// Registers the shared energy meter, its manager and its controller with the container.
		/// </summary>
		private EnergyMeterViewModel _EnergyMeter;
		
		private EnergyMeterController _EnergyMeterController;
		
		[Inject("EnergyMeter")]
		public virtual EnergyMeterViewModel EnergyMeter {
			get {
				// Created lazily under the identifier "EnergyMeter". The setter ignores injected
				// values, so this instance is kept.
				if ((this._EnergyMeter == null)) {
					this._EnergyMeter = this.CreateViewModel<EnergyMeterViewModel>("EnergyMeter");
				}
				return this._EnergyMeter;
			}
			set {
			}
		}
		
		[Inject]
		public virtual EnergyMeterController EnergyMeterController {
			get {
				if ((this._EnergyMeterController == null)) {
					this._EnergyMeterController = this.Container.CreateInstance(typeof(EnergyMeterController)) as EnergyMeterController;
				}
				return this._EnergyMeterController;
			}
			set {
				this._EnergyMeterController = value;
			}
		}
		
		/// <summary>
		/// This is where you will place your dependency registration code
		/// </summary>
		public override void Load() {
			// The manager is registered before the controller, which has it injected. The shared
			// meter is registered under "EnergyMeter" to match the Inject names.
			this.Container.RegisterViewModelManager<EnergyMeterViewModel>(new uFrame.MVVM.ViewModelManager<EnergyMeterViewModel>());
			this.Container.RegisterController<EnergyMeterController>(this.EnergyMeterController);
			this.Container.RegisterViewModel<EnergyMeterViewModel>(this.EnergyMeter, "EnergyMeter");
		}
	}
}
