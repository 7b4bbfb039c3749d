using UnityEngine;

namespace Host
{
    /// <summary>
    /// The menu scene ("MenuScene"): one root, "Menu", holding the screens that the game's code
    /// looks up. Each part of the game adds its screen here.
    /// </summary>
    public static class MenuScene
    {
        public static void Build()
        {
            var root = new GameObject("Menu");
            SettingsScreen.Build(root);
            GarageScreen.Build(root);
        }
    }
}
