namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Skips a tutorial section. It carries no argument.
    /// </summary>
    public class SkipSectionCommand : ViewModelCommand {
    }
}
