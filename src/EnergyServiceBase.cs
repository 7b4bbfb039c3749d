/*
 * Base for the energy service as a kernel system service; Setup only calls the base.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.Attributes;
using uFrame.IOC;
using uFrame.Kernel;

namespace Draterex {
	public class EnergyServiceBase : uFrame.Kernel.SystemServiceMonoBehavior {
		public override void Setup() {
			base.Setup();
		}
	}
}
