namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Argument is the new bool value of the setting item.
    /// </summary>
    public class ChangeBoolValueCommand : ViewModelCommand {
        
        private bool _Argument;
        
        public bool Argument {
            get {
                return this._Argument;
            }
            set {
                this._Argument = value;
            }
        }
    }
}
