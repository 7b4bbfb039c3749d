using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.IOC;
using Draterex;


namespace Draterex {
	/// <summary>
	/// This class is used to register any dependencies in your system. It's only
	/// created once when the system is created.
	/// </summary>
	public class EnergySystemLoader : EnergySystemLoaderBase {
		/// <summary>
		/// This is where you will place your dependency registration code
		/// </summary>
		public override void Load() {
			// Extra registrations belong after base.Load, so the energy manager, controller and
			// meter already exist.
			base.Load();
		}
	}
}
