/*
 * Base system service that subscribes in Setup to StatEvent and StatCollectionActivation events.
 * Each event is forwarded to an empty virtual handler for subclasses such as StatService to
 * override.
 */
using System;
using UnityEngine;
using uFrame.And.uScreens;
using uFrame.And.uScreens.Bindings;
using uFrame.And.uScreens.MVVM;
using uFrame.And.uScreens.MVVM.Attributes;
using uFrame.And.uScreens.MVVM.Services;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Attributes;
using uFrame.Build;
using uFrame.IOC;
using uFrame.MVVM.Services;
using uFrame.MVVM.Signals;
using uFrame.MVVM.Bindings;
using UniRx;


namespace Draterex
{
	public class StatServiceBase : SystemServiceMonoBehavior {
		
		
		public override void Setup() {
			base.Setup();
			// Subscriptions are made only in Setup, so the handlers depend on Setup having run.
			this.OnEvent<StatEvent>().Subscribe(this.StatEventHandler);
			this.OnEvent<StatCollectionActivation>().Subscribe(this.StatCollectionActivationHandler);
		}
		
		public virtual void StatEventHandler(StatEvent data) {
		}
		
		public virtual void StatCollectionActivationHandler(StatCollectionActivation data) {
		}
	}
}
