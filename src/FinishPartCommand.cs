namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Ends a tutorial part; the section then moves on to its next part. It carries no argument.
    /// </summary>
    public class FinishPartCommand : ViewModelCommand {
    }
}
