/*
 * Backs a view bound to a BackButtonViewModel. InitializeViewModel seeds the model's Available
 * flag from the serialized _Available field, and Bind then subscribes AvailableChanged to the
 * model's AvailableProperty when _BindAvailable is set. The Execute methods send commands the
 * other way: each stamps the model as Sender on an ActivateSceneTransition or ActivateTransition
 * command and pushes it into the model's matching stream with OnNext.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Draterex
{
	public class BackButtonViewBase : uFrame.MVVM.ViewBase {
        
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public bool _Available;
        
        /// <summary>
        /// FormerlySerializedAs keeps values saved under the older spelling of this field name. The
        /// flag is passed unchanged as BindProperty's last argument.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("_AvailableonlyWhenChanged")]
        [HideInInspector]
        [UFGroup("Available")]
        protected bool _AvailableOnlyWhenChanged;
        
        [UFToggleGroup("Available")]
        [HideInInspector]
		public bool _BindAvailable = true;
        
		public override string DefaultIdentifier { get { return base.DefaultIdentifier; } }
		
		public override Type ViewModelType { get { return typeof(BackButtonViewModel); } }
		
		/// <summary>
		/// Casts ViewModelObject on every read, so it throws if a view model of another type is
		/// attached.
		/// </summary>
		public BackButtonViewModel BackButton {
			get {
				return ((BackButtonViewModel)(base.ViewModelObject));
			}
		}
		
		protected override void InitializeViewModel(uFrame.MVVM.ViewModel model) {
			base.InitializeViewModel(model);
			BackButtonViewModel casted = ((BackButtonViewModel)(model));
			casted.Available = this._Available;
        }
		
		public override void Bind() {
			base.Bind();
			if (this._BindAvailable) {
				uFrame.MVVM.Bindings.ViewBindings.BindProperty(this, this.BackButton.AvailableProperty, this.AvailableChanged, this._AvailableOnlyWhenChanged);
			}
		}
		
		/// <summary>
		/// Empty hook for subclasses to override; Bind registers it only if _BindAvailable was true
		/// at that moment.
		/// </summary>
		public virtual void AvailableChanged(bool arg1) {
		}
		
		public virtual void ExecuteActivateSceneTransition() {
			ActivateSceneTransitionCommand command = new ActivateSceneTransitionCommand();
			command.Sender = this.BackButton;
			this.BackButton.ActivateSceneTransition.OnNext(command);
		}
		
		public virtual void ExecuteActivateTransition(ActivateTransitionCommand command) {
			command.Sender = this.BackButton;
			this.BackButton.ActivateTransition.OnNext(command);
		}
		
		public virtual void ExecuteActivateSceneTransition(ActivateSceneTransitionCommand command) {
			command.Sender = this.BackButton;
			this.BackButton.ActivateSceneTransition.OnNext(command);
		}
	}
}
