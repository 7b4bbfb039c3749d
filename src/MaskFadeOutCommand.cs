namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Fades the block mask out. It carries no argument.
    /// </summary>
    public class MaskFadeOutCommand : ViewModelCommand {
    }
}
