/*
 * Backs a view for a RaceManagerViewModel. When _BindRaces is set, Bind mirrors the model's Races
 * collection into the RacesOnAdd and RacesOnRemove hooks. Both ExecuteGetAvailableRaces overloads
 * push a GetAvailableRacesCommand into the model's stream, with the model as Sender. No serialized
 * values are copied into the model, so InitializeViewModel only defers to the base.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Draterex
{
	public class RaceManagerViewBase : uFrame.MVVM.ViewBase {
        [UFToggleGroup("Races")]
        [HideInInspector]
		public bool _BindRaces = true;
        
		public override string DefaultIdentifier { get { return base.DefaultIdentifier; } }
		
		public override Type ViewModelType { get { return typeof(RaceManagerViewModel); } }
		
		public RaceManagerViewModel RaceManager {
			get {
				return ((RaceManagerViewModel)(base.ViewModelObject));
			}
		}
		
		protected override void InitializeViewModel(uFrame.MVVM.ViewModel model) {
			base.InitializeViewModel(model);
        }
		
		public override void Bind() {
			base.Bind();
			if (this._BindRaces) {
				uFrame.MVVM.Bindings.ViewBindings.BindCollection(this, this.RaceManager.Races, this.RacesOnAdd, this.RacesOnRemove);
			}
		}
		
		public virtual void RacesOnAdd(RaceViewModel arg1) {
		}
		
		public virtual void RacesOnRemove(RaceViewModel arg1) {
		}
		
		public virtual void ExecuteGetAvailableRaces() {
			GetAvailableRacesCommand command = new GetAvailableRacesCommand();
			command.Sender = this.RaceManager;
			this.RaceManager.GetAvailableRaces.OnNext(command);
		}
		
		/// <summary>
		/// Overwrites any Sender the caller already set on the command.
		/// </summary>
		public virtual void ExecuteGetAvailableRaces(GetAvailableRacesCommand command) {
			command.Sender = this.RaceManager;
			this.RaceManager.GetAvailableRaces.OnNext(command);
		}
	}
}
