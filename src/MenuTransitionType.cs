namespace Draterex
{
    /// <summary>
    /// How a MenuTransition reaches its target menu: added on top, replacing the top, closing the
    /// top, or popped up over it.
    /// </summary>
    public enum MenuTransitionType
    {
        Add,
        Replace,
        Close,
        PopUp,
    }
}
