/*
 * Declares the empty command type that the CheckSharedFocus signal carries.
 */
namespace Draterex
{
    using uFrame.MVVM;
    using uFrame.MVVM.Commands;
    
    
    public class CheckSharedFocusCommand : ViewModelCommand {
    }
}
