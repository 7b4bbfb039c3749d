/*
 * Backs a view for a RacerListViewModel that observes and sends four list commands: cleanup,
 * reset, start and stop. Bind hooks each command's execution to an empty virtual handler, gated by
 * a per-command toggle. Each command has two Execute overloads, one that builds a fresh command
 * and one that reuses the caller's. Either way the model is stamped as Sender and the command is
 * pushed into the model's stream with OnNext. Unlike the TMRCore views, nothing serialized is
 * copied into the model.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Draterex
{
	public class RacerListViewBase : uFrame.MVVM.ViewBase {
        
        /// <summary>
        /// Read only inside Bind, so it must be set before Bind runs.
        /// </summary>
        [UFToggleGroup("RacerListCleanup")]
        [HideInInspector]
		public bool _BindRacerListCleanup = true;
        
        [UFToggleGroup("RacerListReset")]
        [HideInInspector]
		public bool _BindRacerListReset = true;
        
        [UFToggleGroup("RacerListStart")]
        [HideInInspector]
		public bool _BindRacerListStart = true;
        
        [UFToggleGroup("RacerListStop")]
        [HideInInspector]
		public bool _BindRacerListStop = true;
        
		public override string DefaultIdentifier { get { return base.DefaultIdentifier; } }
		
		public override Type ViewModelType { get { return typeof(RacerListViewModel); } }
		
		/// <summary>
		/// Casts on every read. With no model attached it is null, and every Execute method then
		/// throws.
		/// </summary>
		public RacerListViewModel RacerList {
			get {
				return ((RacerListViewModel)(base.ViewModelObject));
			}
		}
		
		protected override void InitializeViewModel(uFrame.MVVM.ViewModel model) {
			base.InitializeViewModel(model);
        }
		
		/// <summary>
		/// The four checks are independent, so turning off one toggle drops only that hook.
		/// </summary>
		public override void Bind() {
			base.Bind();
			if (this._BindRacerListCleanup) {
				uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted(this, this.RacerList.RacerListCleanup, this.RacerListCleanupExecuted);
			}
			if (this._BindRacerListReset) {
				uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted(this, this.RacerList.RacerListReset, this.RacerListResetExecuted);
			}
			if (this._BindRacerListStart) {
				uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted(this, this.RacerList.RacerListStart, this.RacerListStartExecuted);
			}
			if (this._BindRacerListStop) {
				uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted(this, this.RacerList.RacerListStop, this.RacerListStopExecuted);
			}
		}
		
		/// <summary>
		/// All four handlers are empty, so binding alone changes nothing until a subclass overrides
		/// them.
		/// </summary>
		public virtual void RacerListCleanupExecuted(RacerListCleanupCommand command) {
		}
		
		public virtual void RacerListResetExecuted(RacerListResetCommand command) {
		}
		
		public virtual void RacerListStartExecuted(RacerListStartCommand command) {
		}
		
		public virtual void RacerListStopExecuted(RacerListStopCommand command) {
		}
		
		public virtual void ExecuteRacerListStart() {
			RacerListStartCommand command = new RacerListStartCommand();
			command.Sender = this.RacerList;
			this.RacerList.RacerListStart.OnNext(command);
		}
		
		public virtual void ExecuteRacerListCleanup() {
			RacerListCleanupCommand command = new RacerListCleanupCommand();
			command.Sender = this.RacerList;
			this.RacerList.RacerListCleanup.OnNext(command);
		}
		
		public virtual void ExecuteRacerListReset() {
			RacerListResetCommand command = new RacerListResetCommand();
			command.Sender = this.RacerList;
			this.RacerList.RacerListReset.OnNext(command);
		}
		
		public virtual void ExecuteRacerListStop() {
			RacerListStopCommand command = new RacerListStopCommand();
			command.Sender = this.RacerList;
			this.RacerList.RacerListStop.OnNext(command);
		}
		
		/// <summary>
		/// Overwrites any Sender already on the caller's command before sending it.
		/// </summary>
		public virtual void ExecuteRacerListStart(RacerListStartCommand command) {
			command.Sender = this.RacerList;
			this.RacerList.RacerListStart.OnNext(command);
		}
		
		public virtual void ExecuteRacerListCleanup(RacerListCleanupCommand command) {
			command.Sender = this.RacerList;
			this.RacerList.RacerListCleanup.OnNext(command);
		}
		
		public virtual void ExecuteRacerListReset(RacerListResetCommand command) {
			command.Sender = this.RacerList;
			this.RacerList.RacerListReset.OnNext(command);
		}
		
		public virtual void ExecuteRacerListStop(RacerListStopCommand command) {
			command.Sender = this.RacerList;
			this.RacerList.RacerListStop.OnNext(command);
		}
	}
}
