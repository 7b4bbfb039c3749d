/*
 * Unity view for a transition button. Serialized inspector values are copied into a
 * MenuTransitionViewModel when it is initialized, and the two Execute methods send the commands
 * with this view's view model as Sender.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace Draterex
{
	/// <summary>
	/// Base view for a MenuTransitionViewModel: the inspector gives the target, and the view sends
	/// the transition commands.
	/// </summary>
	public class MenuTransitionViewBase : uFrame.MVVM.ViewBase {
        
        /// <summary>
        /// Hidden from the default inspector but still serialized; read only in
        /// InitializeViewModel.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public string _TargetMenu;
        
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public MenuTransitionType _TransitionType;
        
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public string _TargetScene;
        
		public override string DefaultIdentifier { get { return base.DefaultIdentifier; } }
		
		public override Type ViewModelType { get { return typeof(MenuTransitionViewModel); } }
		
		public MenuTransitionViewModel MenuTransition {
			get {
				// Casts the base view model object and throws InvalidCastException if another type
				// is bound.
				return ((MenuTransitionViewModel)(base.ViewModelObject));
			}
		}
		
		protected override void InitializeViewModel(uFrame.MVVM.ViewModel model) {
			base.InitializeViewModel(model);
			MenuTransitionViewModel casted = ((MenuTransitionViewModel)(model));
			// Runs after the base initialization, so these inspector values overwrite whatever the
			// view model held.
			casted.TargetMenu = this._TargetMenu;
			casted.TransitionType = this._TransitionType;
			casted.TargetScene = this._TargetScene;
        }
		
		public override void Bind() {
			base.Bind();
		}
		
		public virtual void ExecuteActivateTransition() {
			// Sender is set so the controller's handler can cast it back to this view model.
			this.MenuTransition.ActivateTransition.OnNext(new ActivateTransitionCommand {
						Sender = this.MenuTransition});
		}
		
		public virtual void ExecuteActivateSceneTransition() {
			this.MenuTransition.ActivateSceneTransition.OnNext(new ActivateSceneTransitionCommand {
						Sender = this.MenuTransition});
		}
	}
}
