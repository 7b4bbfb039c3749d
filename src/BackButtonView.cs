namespace Draterex
{
    /// <summary>
    /// The back button. Its Button calls ExecuteActivateTransition, which closes the current menu.
    /// </summary>
    public class BackButtonView : BackButtonViewBase
    {
        public virtual void ExecuteActivateTransition()
        {
            ExecuteActivateTransition(new ActivateTransitionCommand());
        }
    }
}
