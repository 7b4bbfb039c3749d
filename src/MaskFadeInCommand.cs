namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Fades the block mask in. It carries no argument.
    /// </summary>
    public class MaskFadeInCommand : ViewModelCommand {
    }
}
