using System;
using uFrame.MVVM;

namespace Draterex
{
    /// <summary>
    /// Base view for a SharedElementViewModel; it is a sub-menu view with the shared-focus check.
    /// </summary>
    public class SharedElementViewBase : SubMenuView {
        
        public override Type ViewModelType {
            get {
                return typeof(SharedElementViewModel);
            }
        }
        
        public SharedElementViewModel SharedElement {
            get {
                return ((SharedElementViewModel)(this.ViewModelObject));
            }
        }
        
        public virtual void ExecuteCheckSharedFocus() {
            this.SharedElement.CheckSharedFocus.OnNext(new CheckSharedFocusCommand {
                        Sender = this.SharedElement});
        }
    }
}
