/*
 * Builds the menu tutorial into a menu root as named children carrying tutorial view components,
 * then wires their fields. First comes one shared block mask, 1280 by 720, which every section and
 * the button goal receive. The tutorial container then gets three sections in order, Welcome,
 * SettingsTour and Gift; each section's children are its parts, also in order. The private helpers
 * each create one kind of part. Last, a tutorial reset button is added to the Settings screen,
 * reusing an existing Settings child when the menu root has one.
 */
using Draterex;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The menu tutorial of the menu scene: the block mask (Menu/TutorialMask), the MenuTutorial
    /// container (Menu/MenuTutorial) with its sections and their parts, the finger hint, and the
    /// tutorial reset button in Settings (Menu/Settings/TutorialResetButton).
    /// </summary>
    public static class TutorialScreen
    {
        public const string Key = "MenuTutorial";

        public static void Build(GameObject menuRoot)
        {
            var mask = SceneParts.Child(menuRoot, "TutorialMask");
            mask.AddComponent<RectTransform>();
            mask.AddComponent<CanvasGroup>();
            var maskView = mask.AddComponent<TutorialBlockMaskView>();
            maskView._Width = 1280;
            maskView._Height = 720;

            var tutorial = SceneParts.Child(menuRoot, Key);
            var container = tutorial.AddComponent<TutorialContainerView>();
            // Key is used for the child's name, the container identifier and the tutorial ID
            // alike.
            container.Identifier = Key;
            container._TutorialID = Key;

            // 1: the menus are blocked, a text, then the finger points at the button to press.
            var welcome = Section(tutorial, "Welcome", maskView);
            MenuBlock(welcome, "Block", true);
            Text(welcome, "Text", "Welcome to the garage!");
            // The activator is created without a target because the finger does not exist yet. Its
            // target is set once the finger has been built below.
            var showFinger = ObjectActivator(welcome, "ShowFinger", null, true);
            var press = SceneParts.Child(welcome, "PressOk").AddComponent<TutorialGoalButtonPressView>();
            press._Mask = maskView;
            var finger = SceneParts.Child(press.gameObject, "Finger");
            // The finger starts inactive. ShowFinger, before the press goal, activates it, and
            // HideFinger, after the goal, deactivates it again.
            finger.SetActive(false);
            finger.AddComponent<RectTransform>().anchoredPosition = new Vector2(0, -80);
            var fingering = finger.AddComponent<FingeringUI>();
            fingering.x = 0;
            fingering.y = -40;
            showFinger.Target = finger;
            // Pressing OkButton reports the press goal as reached.
            SceneParts.Button(press.gameObject, "OkButton").onClick.AddListener(press.ExecuteGoalReached);
            ObjectActivator(welcome, "HideFinger", finger, false);

            // 2: the menus are free again; the player opens Settings (Garage/SettingsButton).
            var settings = Section(tutorial, "SettingsTour", maskView);
            MenuBlock(settings, "Unblock", false);
            Text(settings, "Text", "Now open the settings.");
            // This goal is tied to the menu named "Settings" gaining focus.
            SceneParts.Child(settings, "FocusSettings").AddComponent<TutorialGoalMenuFocusView>()._Focus = "Settings";

            // 3: a gift of gold, then the tutorial takes the player back to the garage.
            var gift = Section(tutorial, "Gift", maskView);
            var giftView = SceneParts.Child(gift, "Gift").AddComponent<TutorialGiftView>();
            giftView._GiftTarget = "Player";
            giftView._Gift = "Gold";
            giftView._GiftValue = 100;
            Text(gift, "Text", "A gift for you: 100 gold!");
            // After the gift and its text, the tutorial requests a Close transition to the
            // "Garage" menu.
            MenuRequest(gift, "BackToGarage", "Garage", MenuTransitionType.Close);

            var settingsMenu = menuRoot.transform.Find("Settings");
            // transform.Find looks only at direct children. When no "Settings" child exists, a new
            // one is created so the reset button always has a parent.
            var settingsScreen = settingsMenu != null ? settingsMenu.gameObject : SceneParts.Child(menuRoot, "Settings");
            var reset = SceneParts.Button(settingsScreen, "TutorialResetButton");
            var resetView = reset.gameObject.AddComponent<TutorialResetButton>();
            reset.onClick.AddListener(resetView.ExecuteResetTutorials);
        }

        private static GameObject Section(GameObject tutorial, string id, TutorialBlockMaskView mask)
        {
            var section = SceneParts.Child(tutorial, id);
            var view = section.AddComponent<TutorialSectionView>();
            view._SectionID = id;
            view._Mask = mask;
            // Every section is handed the same mask and opens it on start.
            view._OpenMaskOnStart = true;
            return section;
        }

        private static void MenuBlock(GameObject section, string name, bool block)
        {
            var view = SceneParts.Child(section, name).AddComponent<TutorialMenuBlockView>();
            // One flag drives both settings, so "Block" turns hardware buttons and menu
            // transitions off together and "Unblock" frees both.
            view._BlockHardwareButtons = block;
            view._BlockMenuTransitions = block;
        }

        private static void MenuRequest(GameObject section, string name, string target, MenuTransitionType type)
        {
            var view = SceneParts.Child(section, name).AddComponent<TutorialMenuRequestView>();
            view._MenuTarget = target;
            view._MenuTransitionType = type;
        }

        /// <summary>A text part: its Label shows the text; a tap on it finishes the part.</summary>
        private static void Text(GameObject section, string name, string text)
        {
            var view = SceneParts.Child(section, name).AddComponent<TutorialTextView>();
            view._Text = text;
            view._CloseTextOnDisable = true;
            // The Label is a child of the text part, and its added Button carries the finish
            // listener.
            view.Label = SceneParts.Text(view.gameObject, "Label");
            view.Label.gameObject.AddComponent<Button>().onClick.AddListener(view.ExecuteFinishPart);
        }

        private static TutorialObjectActivator ObjectActivator(GameObject section, string name, GameObject target, bool activate)
        {
            var view = SceneParts.Child(section, name).AddComponent<TutorialObjectActivator>();
            // Target may be null here, as with ShowFinger; the caller then sets it through the
            // returned view.
            view.Target = target;
            view.Activate = activate;
            return view;
        }
    }
}
