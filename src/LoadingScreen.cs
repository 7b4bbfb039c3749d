namespace Draterex
{
    /// <summary>
    /// Event: show (IsLoading) or hide the loading screen.
    /// </summary>
    public class LoadingScreen
    {
        public bool IsLoading;
    }
}
