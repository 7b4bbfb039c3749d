namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Cancels a tutorial section: its current part finishes and the section closes. It carries no
    /// argument.
    /// </summary>
    public class CancelSectionCommand : ViewModelCommand {
    }
}
