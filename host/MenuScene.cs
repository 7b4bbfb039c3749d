using UnityEngine;

namespace Host
{
    /// <summary>
    /// The menu scene ("MenuScene"): one root, "Menu", holding the screens that the game's code
    /// looks up. Each part of the game adds its screen here; SubMenus.Build comes last and makes
    /// each screen a sub-menu (reusing the ones already built), and the MenuScene component opens
    /// the menu stack once the scene has loaded.
    /// </summary>
    public static class MenuScene
    {
        public static void Build()
        {
            var root = new GameObject("Menu");
            root.AddComponent<Draterex.MenuScene>();
            SettingsScreen.Build(root);
            GarageScreen.Build(root);
            TutorialScreen.Build(root);
            RaceSelectScreen.Build(root);
            EnergyScreens.Build(root);
            TunerScreens.Build(root);
            SubMenus.Build(root);
            RewardsScreen.Build(root);
        }
    }
}
