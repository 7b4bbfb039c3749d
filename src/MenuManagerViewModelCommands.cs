/*
 * Defines the payloads of the menu manager's six commands. Each is a ViewModelCommand holding at
 * most one stored value, which the controller's handlers unpack and hand to their virtual methods.
 */
namespace Draterex
{
    using System.Collections.Generic;
    using uFrame.MVVM;
    using UnityEngine;
    using uFrame.IOC;
    using uFrame.Kernel;
    using UniRx;
    using uFrame.MVVM.Commands;
    
    
    /// <summary>
    /// Argument is the identifier of the menu to move to.
    /// </summary>
    public class TransitionSimulCommand : ViewModelCommand {
        
        /// <summary>
        /// Stored as given; null is kept and passed on unchanged.
        /// </summary>
        private string _Argument;
        
        public string Argument {
            get {
                return this._Argument;
            }
            set {
                this._Argument = value;
            }
        }
    }
    
    /// <summary>
    /// Carries no payload; its handler reads only the Sender.
    /// </summary>
    public class CloseCurrentMenuCommand : ViewModelCommand {
    }
    
    public class TransitionAddCommand : ViewModelCommand {
        
        private string _Argument;
        
        public string Argument {
            get {
                return this._Argument;
            }
            set {
                this._Argument = value;
            }
        }
    }
    
    public class DisableMenuCommand : ViewModelCommand {
        
        /// <summary>
        /// Holds the enum's zero value when the sender never sets it.
        /// </summary>
        private MenuDisableType _Argument;
        
        public MenuDisableType Argument {
            get {
                return this._Argument;
            }
            set {
                this._Argument = value;
            }
        }
    }
    
    /// <summary>
    /// Carries the whole stack to rebuild, bottom menu first.
    /// </summary>
    public class AddMenuStackCommand : ViewModelCommand {
        
        /// <summary>
        /// The list reference is stored, not copied, so later changes by the sender show through;
        /// it is null until set.
        /// </summary>
        private List<string> _MenuStack;
        
        public List<string> MenuStack {
            get {
                return this._MenuStack;
            }
            set {
                this._MenuStack = value;
            }
        }
    }
    
    public class TransitionPopupCommand : ViewModelCommand {
        
        /// <summary>
        /// Same plain string payload as TransitionSimul and TransitionAdd.
        /// </summary>
        private string _Argument;
        
        public string Argument {
            get {
                return this._Argument;
            }
            set {
                this._Argument = value;
            }
        }
    }
}
