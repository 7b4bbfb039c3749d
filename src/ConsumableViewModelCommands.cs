/*
 * Defines the command types that a consumable view model raises for activation, deactivation and
 * the request to be selected; none of them carries an argument.
 */
namespace Draterex
{
    using uFrame.MVVM;
    using UnityEngine;
    using uFrame.IOC;
    using uFrame.Kernel;
    using UniRx;
    using uFrame.MVVM.Commands;
    
    
    public class ActivateConsumableCommand : ViewModelCommand {
    }
    
    public class DeactivateConsumableCommand : ViewModelCommand {
    }
    
    public class TrySelectConsumableCommand : ViewModelCommand {
    }
}
