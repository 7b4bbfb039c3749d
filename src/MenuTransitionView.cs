namespace Draterex
{
    /// <summary>
    /// A transition button. Its Button calls ExecuteActivateTransition (or
    /// ExecuteActivateSceneTransition for a scene change).
    /// </summary>
    public class MenuTransitionView : MenuTransitionViewBase
    {
    }
}
