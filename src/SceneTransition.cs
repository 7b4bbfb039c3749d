namespace Draterex
{
    /// <summary>
    /// Event: leave the current scene for SceneName.
    /// </summary>
    public class SceneTransition
    {
        public string SceneName;
    }
}
