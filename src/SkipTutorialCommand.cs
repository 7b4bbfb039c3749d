namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Skips a tutorial container. It carries no argument.
    /// </summary>
    public class SkipTutorialCommand : ViewModelCommand {
    }
}
