namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Opens a tutorial section; the handler acts on the command's Sender. It carries no argument.
    /// </summary>
    public class OpenSectionCommand : ViewModelCommand {
    }
}
