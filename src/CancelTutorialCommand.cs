namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Cancels a tutorial container. It carries no argument.
    /// </summary>
    public class CancelTutorialCommand : ViewModelCommand {
    }
}
