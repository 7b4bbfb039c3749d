/*
 * Defines the command objects carried by the consumable manager view model. Check and activate
 * carry nothing beyond the sender. Select and unselect also carry the consumable to act on in
 * Argument, which the controller base hands to SelectConsumable and UnselectConsumable.
 */
namespace Draterex
{
    using uFrame.MVVM;
    using UnityEngine;
    using uFrame.IOC;
    using uFrame.Kernel;
    using UniRx;
    using uFrame.MVVM.Commands;
    
    
    public class CheckActiveConsumablesCommand : ViewModelCommand {
    }
    
    public class ActivateConsumablesCommand : ViewModelCommand {
    }
    
    public class SelectConsumableCommand : ViewModelCommand {
        
        /// <summary>
        /// This value is null until the sender sets it, and UnselectConsumable returns early on a
        /// null argument.
        /// </summary>
        private ConsumableViewModel _Argument;
        
        public ConsumableViewModel Argument {
            get {
                return this._Argument;
            }
            set {
                this._Argument = value;
            }
        }
    }
    
    public class UnselectConsumableCommand : ViewModelCommand {
        
        private ConsumableViewModel _Argument;
        
        public ConsumableViewModel Argument {
            get {
                return this._Argument;
            }
            set {
                this._Argument = value;
            }
        }
    }
}
