using Draterex;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The sub-menus of the menu scene (Menu/Garage, Menu/Race Select, ...): each with its canvas,
    /// SubMenuView (identifier = its name), SubMenuAnimation, a Title text and a BackButton; the
    /// transition buttons between them; the shared element Menu/TopBar (a SharedElementView, open while
    /// the Garage or Race Select has focus); and the loading screen (Menu/LoadingScreen). A sub-menu
    /// that another screen's builder has already made is reused.
    /// </summary>
    public static class SubMenus
    {
        public static readonly string[] Names =
            { "Garage", "Race Select", "Rewards", "Settings" };

        public static void Build(GameObject menuRoot)
        {
            foreach (var name in Names) SubMenu(menuRoot, name);

            Transition(menuRoot, "Garage/RaceButton", "Race Select", MenuTransitionType.Add);
            Transition(menuRoot, "Garage/SettingsButton", "Settings", MenuTransitionType.PopUp);

            var topBar = SceneParts.Child(menuRoot, "TopBar");
            topBar.AddComponent<Canvas>();
            topBar.AddComponent<SubMenuAnimation>();
            var shared = topBar.AddComponent<SharedElementView>();
            shared.Identifier = "TopBar";
            foreach (var name in new[] { "Garage", "Race Select" })
                shared.sharingMenus.Add(menuRoot.transform.Find(name).GetComponent<SubMenuView>());
            SceneParts.Text(topBar, "Title", "TopBar");

            var loading = SceneParts.Child(menuRoot, "LoadingScreen");
            var view = SceneParts.Fill(loading.AddComponent<LoadingScreenView>());
            loading.AddComponent<TMRLoadingScreen>();
            SceneParts.Text(view.screen, "Text", "Loading");
        }

        /// <summary>Menu/&lt;name&gt;, whose view model is the sub-menu &lt;name&gt; of MenuManager.Menus.</summary>
        public static GameObject SubMenu(GameObject menuRoot, string name)
        {
            var menu = SceneParts.FindOrChild(menuRoot, name);
            menu.AddComponent<Canvas>();
            menu.AddComponent<SubMenuAnimation>();
            menu.AddComponent<SubMenuView>().Identifier = name;
            SceneParts.Text(menu, "Title", name);

            var back = SceneParts.Button(menu, "BackButton");
            var backView = back.gameObject.AddComponent<BackButtonView>();
            backView._Available = true;
            back.onClick.AddListener(backView.ExecuteActivateTransition);
            return menu;
        }

        private static void Transition(GameObject menuRoot, string path, string target, MenuTransitionType type)
        {
            var button = Button(menuRoot, path);
            var view = button.gameObject.AddComponent<MenuTransitionView>();
            view._TargetMenu = target;
            view._TransitionType = type;
            button.onClick.AddListener(view.ExecuteActivateTransition);
        }

        private static Button Button(GameObject menuRoot, string path)
        {
            int at = path.LastIndexOf('/');
            return SceneParts.Button(menuRoot.transform.Find(path.Substring(0, at)).gameObject, path.Substring(at + 1));
        }
    }
}
