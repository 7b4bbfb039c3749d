namespace Draterex
{
    using uFrame.MVVM;
    
    
    /// <summary>
    /// Argument is true to turn the sound on and false to turn it off.
    /// </summary>
    public class EnableSoundCommand : ViewModelCommand {
        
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
