using UnityEngine;
using uFrame.Kernel;

namespace Draterex {
	/// <summary>
	/// Kernel system service. PurchaseService derives from it and adds the store.
	/// </summary>
	public class PurchaseServiceBase : uFrame.Kernel.SystemServiceMonoBehavior {
		public override void Setup() {
			base.Setup();
		}
	}
}
