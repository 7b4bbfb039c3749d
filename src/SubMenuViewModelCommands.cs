namespace Draterex
{
    using uFrame.MVVM;
    using UnityEngine;
    using uFrame.IOC;
    using uFrame.Kernel;
    using UniRx;
    using uFrame.MVVM.Commands;
    
    
    /// <summary>
    /// These carry no argument; each fires its trigger on the sender's state machine.
    /// </summary>
    public class OpenSubMenuCommand : ViewModelCommand {
    }
    
    public class CloseSubMenuCommand : ViewModelCommand {
    }
    
    public class FinishAnimationCommand : ViewModelCommand {
    }
}
