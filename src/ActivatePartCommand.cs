namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Starts a tutorial part. It carries no argument.
    /// </summary>
    public class ActivatePartCommand : ViewModelCommand {
    }
}
