/*
 * Adds no behaviour and passes meter initialization unchanged to the base controller.
 */
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.IOC;
using Draterex;


namespace Draterex {
	public class EnergyMeterController : EnergyMeterControllerBase {
		public override void InitializeEnergyMeter (EnergyMeterViewModel viewModel) {
			base.InitializeEnergyMeter(viewModel);
		}
	}
}
