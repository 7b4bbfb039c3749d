namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Argument is the new number value of the setting item.
    /// </summary>
    public class ChangeNumberValueCommand : ViewModelCommand {
        
        private float _Argument;
        
        public float Argument {
            get {
                return this._Argument;
            }
            set {
                this._Argument = value;
            }
        }
    }
}
