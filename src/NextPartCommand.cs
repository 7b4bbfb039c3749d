namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Moves a section on to its next part. It carries no argument.
    /// </summary>
    public class NextPartCommand : ViewModelCommand {
    }
}
