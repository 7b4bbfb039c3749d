namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Sent when a tutorial goal is reached. It carries no argument.
    /// </summary>
    public class GoalReachedCommand : ViewModelCommand {
    }
}
