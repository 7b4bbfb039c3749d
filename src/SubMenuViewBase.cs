/*
 * Unity view for a sub-menu. When binding, it subscribes to the view model's state machine and
 * turns each new state into a call to one of four empty hooks, which subclasses override to play
 * animations. Its Execute methods push commands onto the view model's signals with the view model
 * as Sender, which is the value the controller handlers read.
 */
using System;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using UnityEngine;
using UnityEngine.Serialization;

namespace Draterex
{
    /// <summary>
    /// Base view for a SubMenuViewModel: dispatches each state of the sub-menu to its hook and
    /// sends the sub-menu commands.
    /// </summary>
    public class SubMenuViewBase : ViewBase {
        
        /// <summary>
        /// Passed as the only-when-changed flag of the state binding. FormerlySerializedAs keeps
        /// values that were saved under the older field name.
        /// </summary>
        [SerializeField()]
        [UFGroup("State")]
        [FormerlySerializedAs("_StateonlyWhenChanged")]
        [HideInInspector()]
        protected bool _StateOnlyWhenChanged;
        
        /// <summary>
        /// When this is false, Bind skips the state subscription and none of the hooks is ever
        /// called.
        /// </summary>
        [UFToggleGroup("State")]
        [HideInInspector()]
        public bool _BindState = true;
        
        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }
        
        public override Type ViewModelType {
            get {
                return typeof(SubMenuViewModel);
            }
        }
        
        public SubMenuViewModel SubMenu {
            get {
                return ((SubMenuViewModel)(this.ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
        }
        
        public override void Bind() {
            base.Bind();
            // This goes through the SubMenu cast, so the bound view model must be a
            // SubMenuViewModel.
            if (this._BindState) {
                ViewBindings.BindStateProperty<Invert.StateMachine.State>(this, this.SubMenu.StateProperty, this.StateChanged, this._StateOnlyWhenChanged);
            }
        }
        
        public virtual void StateChanged(Invert.StateMachine.State arg1) {
            // These are separate checks rather than else-if. The four state classes are unrelated,
            // so any one state calls one hook and a null state calls none.
            if ((arg1 is MenuPrimed)) {
                this.OnMenuPrimed();
            }
            if ((arg1 is MenuAnimateOpen)) {
                this.OnMenuAnimateOpen();
            }
            if ((arg1 is MenuIdle)) {
                this.OnMenuIdle();
            }
            if ((arg1 is MenuAnimateClose)) {
                this.OnMenuAnimateClose();
            }
        }
        
        public virtual void OnMenuPrimed() {
        }
        
        public virtual void OnMenuAnimateOpen() {
        }
        
        public virtual void OnMenuIdle() {
        }
        
        public virtual void OnMenuAnimateClose() {
        }
        
        public virtual void ExecuteOpenSubMenu() {
            // Sender is set here so that the controller handler's cast of Sender yields this
            // sub-menu.
            this.SubMenu.OpenSubMenu.OnNext(new OpenSubMenuCommand {
                        Sender = this.SubMenu});
        }
        
        public virtual void ExecuteCloseSubMenu() {
            this.SubMenu.CloseSubMenu.OnNext(new CloseSubMenuCommand {
                        Sender = this.SubMenu});
        }
        
        public virtual void ExecuteFinishAnimation() {
            this.SubMenu.FinishAnimation.OnNext(new FinishAnimationCommand {
                        Sender = this.SubMenu});
        }
    }
}
