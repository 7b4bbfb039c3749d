/*
 * Tracks energy meter view models in an injected manager. Initialize adds each meter to it and
 * DisposingViewModel removes it again, so EnergyMeterViewModels lists the meters still registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.IOC;


namespace Draterex {
	public class EnergyMeterControllerBase : uFrame.MVVM.Controller {
		private uFrame.MVVM.IViewModelManager _EnergyMeterViewModelManager;
		
		private EnergyMeterViewModel _EnergyMeter;
		
		[Inject("EnergyMeter")]
		public uFrame.MVVM.IViewModelManager EnergyMeterViewModelManager {
			get {
				return _EnergyMeterViewModelManager;
			}
			set {
				_EnergyMeterViewModelManager = value;
			}
		}
		
		/// <summary>
		/// Holds the single meter injected under the name "EnergyMeter", apart from any meters made
		/// by CreateEnergyMeter.
		/// </summary>
		[Inject("EnergyMeter")]
		public EnergyMeterViewModel EnergyMeter {
			get {
				return _EnergyMeter;
			}
			set {
				_EnergyMeter = value;
			}
		}
		
		public System.Collections.Generic.IEnumerable<EnergyMeterViewModel> EnergyMeterViewModels {
			get {
				return EnergyMeterViewModelManager.OfType<EnergyMeterViewModel>();
			}
		}
		
		public override void Setup() {
			base.Setup();
		}
		
		public override void Initialize (ViewModel viewModel) {
			base.Initialize(viewModel);
			this.InitializeEnergyMeter(((EnergyMeterViewModel)(viewModel)));
		}
		
		/// <summary>
		/// A new GUID string is used as the identifier, so each call yields a distinctly named
		/// meter.
		/// </summary>
		public virtual EnergyMeterViewModel CreateEnergyMeter () {
			return ((EnergyMeterViewModel)(this.Create(System.Guid.NewGuid().ToString())));
		}
		
		/// <summary>
		/// Builds the meter with the controller's event aggregator, which the view model
		/// constructor requires.
		/// </summary>
		public override ViewModel CreateEmpty () {
			return new EnergyMeterViewModel(this.EventAggregator)
			;
		}
		
		public virtual void InitializeEnergyMeter (EnergyMeterViewModel viewModel) {
			this.EnergyMeterViewModelManager.Add(viewModel);
		}
		
		public override void DisposingViewModel (ViewModel viewModel) {
			base.DisposingViewModel(viewModel);
			this.EnergyMeterViewModelManager.Remove(viewModel);
		}
	}
}
