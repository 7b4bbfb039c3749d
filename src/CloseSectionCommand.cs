namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Closes a tutorial section. It carries no argument.
    /// </summary>
    public class CloseSectionCommand : ViewModelCommand {
    }
}
