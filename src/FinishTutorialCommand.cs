namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Finishes a tutorial container. It carries no argument.
    /// </summary>
    public class FinishTutorialCommand : ViewModelCommand {
    }
}
