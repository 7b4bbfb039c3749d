namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Argument is the new string value of the setting item.
    /// </summary>
    public class ChangeStringValueCommand : ViewModelCommand {
        
        private string _Argument;
        
        public string Argument {
            get {
                return this._Argument;
            }
            set {
                this._Argument = value;
            }
        }
    }
}
