namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Starts a tutorial container. It carries no argument.
    /// </summary>
    public class StartTutorialCommand : ViewModelCommand {
    }
}
