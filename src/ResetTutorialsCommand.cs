namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Marks every tutorial unfinished again. It carries no argument.
    /// </summary>
    public class ResetTutorialsCommand : ViewModelCommand {
    }
}
