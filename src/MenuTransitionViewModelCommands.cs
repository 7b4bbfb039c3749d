namespace Draterex
{
    using uFrame.MVVM;
    using uFrame.MVVM.Commands;
    
    
    /// <summary>
    /// These carry no argument; the target comes from the sender's properties.
    /// </summary>
    public class ActivateTransitionCommand : ViewModelCommand {
    }
    
    public class ActivateSceneTransitionCommand : ViewModelCommand {
    }
}
