namespace Draterex
{
    /// <summary>
    /// How DisableMenu empties the stack: every menu animates out, or only the top one does.
    /// </summary>
    public enum MenuDisableType
    {
        AnimateStack,
        AnimateFirst,
    }
}
