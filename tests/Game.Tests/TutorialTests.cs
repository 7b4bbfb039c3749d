/*
 * Plays the menu tutorial of a GameWorld created with tutorial: true. Its sections (Welcome,
 * SettingsTour and Gift) open one after another once the Garage has focus, and each advances
 * through parts on taps and waits. Along the way the tests check the TutorialMask and the
 * MenuManager's blocking flags. Section state is read from the TutorialContainerViewModel resolved
 * as "MenuTutorial". The finished flag saved under Finished decides whether the tutorial runs
 * after a Restart, and the settings reset button clears it.
 */
using System.Linq;
using Draterex;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Tutorials: started by menu focus, sections and parts, mask, saved progress and
    /// reset.</summary>
    public class TutorialTests
    {
        const string Tutorial = "Menu/MenuTutorial/";
        /// <summary>
        /// If this saved flag is missing, the menu tutorial plays on the next Garage focus.
        /// </summary>
        const string Finished = "tutorial?tag=tutorial_finished_MenuTutorial";

        /// <summary>A new game, its Garage in focus with the menu tutorial not yet played.</summary>
        private static GameWorld Start()
        {
            var w = new GameWorld(tutorial: true);
            // The 2 s wait gives the Garage time to take focus, which is when the first section
            // opens.
            w.Do("wait 2");
            return w;
        }

        private static TutorialContainerViewModel MenuTutorial(GameWorld w)
        {
            return w.Resolve<TutorialContainerViewModel>("MenuTutorial");
        }

        private static TutorialSectionViewModel Section(GameWorld w, int index)
        {
            return MenuTutorial(w).Sections[index];
        }

        private static MenuManagerViewModel Menus(GameWorld w)
        {
            return w.Resolve<MenuManagerViewModel>("MenuManager");
        }

        private static GameObject Mask()
        {
            // The mask is reached through Menu's transform, which also finds an inactive child, so
            // tests can assert that it is inactive.
            return PlayerCommands.Find("Menu").transform.Find("TutorialMask").gameObject;
        }

        /// <summary>The player goes through the whole menu tutorial.</summary>
        private static void PlayThrough(GameWorld w)
        {
            // Each tap is followed by a wait so the next part or section can open before the next
            // tap.
            w.Do("tap " + Tutorial + "Welcome/Text/Label");
            w.Do("wait 0.1");
            w.Do("tap " + Tutorial + "Welcome/PressOk/OkButton");
            w.Do("wait 0.5");
            w.Do("tap " + Tutorial + "SettingsTour/Text/Label");
            w.Do("wait 0.1");
            // Opening the settings is SettingsTour's goal, and reaching it brings up Gift.
            w.Do("tap Menu/Garage/SettingsButton");
            w.Do("wait 1");
            w.Do("tap " + Tutorial + "Gift/Text/Label");
            w.Do("wait 2");
        }

        // Jobs

        [Fact]
        public void GarageFocusStartsTheTutorial_ItsPartsRunInTurn_AndItIsSavedAsFinished()
        {
            var w = Start();
            var welcome = Section(w, 0);
            Assert.True(welcome.Active);
            Assert.True(Mask().activeSelf);
            Assert.Contains(Tutorial + "Welcome/Text/Label: \"Welcome to the garage!\"", w.Screen());
            // While Welcome runs, both menu transitions and hardware buttons are blocked.
            Assert.True(Menus(w).BlockTransitions);
            Assert.True(Menus(w).BlockHardwareButtons);

            w.Do("tap " + Tutorial + "Welcome/Text/Label");
            w.Do("wait 0.1");
            Assert.DoesNotContain(Tutorial + "Welcome/Text/Label: \"Welcome to the garage!\"", w.Screen());
            // Tapping the text moves Welcome to part 3, the OK prompt.
            Assert.Equal(3, welcome.PartIndex);
            w.Do("tap " + Tutorial + "Welcome/PressOk/OkButton");
            w.Do("wait 0.5");
            Assert.False(welcome.Active);
            Assert.True(Section(w, 1).Active);
            // Transitions are unblocked for SettingsTour, so the settings button can open its
            // menu.
            Assert.False(Menus(w).BlockTransitions);

            w.Do("tap " + Tutorial + "SettingsTour/Text/Label");

            w.Do("wait 0.1");
            w.Do("tap Menu/Garage/SettingsButton");
            w.Do("wait 1");
            Assert.True(Section(w, 2).Active);
            // When Gift opens the gold count is 100, and the finished flag is not saved until Gift
            // ends.
            Assert.Equal(100, w.Resolve<InventoryService>().GetResource("Player", "Gold").Count);
            Assert.False(ES2.Exists(Finished));

            w.Do("tap " + Tutorial + "Gift/Text/Label");
            w.Do("wait 2");
            Assert.Equal("Garage", Menus(w).MenuFocus.Identifier);
            Assert.False(Section(w, 2).Active);
            Assert.True(ES2.Load<bool>(Finished));

            // After the restart, the saved flag keeps every section closed and the mask inactive.
            w = w.Restart();
            w.Do("wait 2");
            Assert.All(MenuTutorial(w).Sections, s => Assert.False(s.Active));
            Assert.False(Mask().activeSelf);
        }

        [Fact]
        public void ResetTutorials_MakesTheTutorialStartOnTheNextGarageFocus()
        {
            var w = Start();
            PlayThrough(w);
            w.Do("tap Menu/Garage/SettingsButton");
            w.Do("wait 1");

            w.Do("tap Menu/Settings/TutorialResetButton");
            // The reset clears both the saved flag and the service's progress. It does not open
            // Welcome while Settings has focus; Welcome opens on the return to the Garage.
            Assert.False(ES2.Exists(Finished));
            Assert.False(w.Resolve<TutorialService>().CheckTutorialProgress("MenuTutorial"));
            Assert.False(Section(w, 0).Active);

            w.Do("tap Menu/Settings/BackButton");
            w.Do("wait 1");
            Assert.True(Section(w, 0).Active);
            Assert.Contains(Tutorial + "Welcome/Text/Label: \"Welcome to the garage!\"", w.Screen());
        }

        [Fact]
        public void CancellingASection_FinishesItsCurrentPartAndClosesIt()
        {
            var w = Start();
            var welcome = Section(w, 0);

            w.Do("call " + Tutorial + "Welcome TutorialSectionView.ExecuteCancelSection");
            w.Do("wait 0.1");
            Assert.False(welcome.Active);
            // The cancel leaves Welcome at part 2, short of the part 3 a normal text tap reaches.
            Assert.Equal(2, welcome.PartIndex);
            Assert.DoesNotContain(Tutorial + "Welcome/Text/Label: \"Welcome to the garage!\"", w.Screen());
            Assert.True(Section(w, 1).Active);
        }

        [Fact]
        public void CancellingASectionThatHasClosed_LeavesTheTutorialAlone()
        {
            var w = Start();
            w.Do("tap " + Tutorial + "Welcome/Text/Label");
            w.Do("wait 0.1");
            w.Do("tap " + Tutorial + "Welcome/PressOk/OkButton");
            w.Do("wait 0.5");

            // The empty reply and the unchanged SettingsTour show that cancelling a closed section
            // does nothing.
            Assert.Equal("", w.Do("call " + Tutorial + "Welcome TutorialSectionView.ExecuteCancelSection"));
            w.Do("wait 0.5");
            Assert.True(Section(w, 1).Active);
            Assert.Contains(Tutorial + "SettingsTour/Text/Label: \"Now open the settings.\"", w.Screen());
        }

        [Fact]
        public void TheFingerHintMovesBackAndForthWhileShown()
        {
            var w = Start();
            w.Do("tap " + Tutorial + "Welcome/Text/Label");
            w.Do("wait 0.1");
            var finger = (RectTransform)PlayerCommands.Find(Tutorial + "Welcome/PressOk/Finger").transform;

            // The ends it reaches, frame by frame over 7 s: it waits 1 s, goes to y -40 in 1 s and
            // comes back to -80 in 1 s, and again.
            var ends = new System.Collections.Generic.List<float>();
            for (int i = 0; i < 350; i++)
            {
                w.Host.Frames(1);
                var y = Mathf.Round(finger.anchoredPosition.y);
                // Positions are rounded, and an end is recorded only when it differs from the last
                // one recorded. The cycle is a wait at -80, -40 at 2 s, -80 at 3 s, a wait, -40 at
                // 5 s and -80 at 6 s, which gives five ends.
                if ((y == -40 || y == -80) && (ends.Count == 0 || ends[ends.Count - 1] != y)) ends.Add(y);
            }
            Assert.Equal(new float[] { -80, -40, -80, -40, -80 }, ends);
        }

        // Section order

        [Fact]
        public void SectionsOpenInOrder_EachAfterTheLastClosed_WithTheMaskFadingIn()
        {
            var w = Start();
            Assert.Equal(new[] { "Welcome", "SettingsTour", "Gift" }, MenuTutorial(w).Sections.Select(s => s.SectionID));
            Assert.Equal(new[] { true, false, false }, MenuTutorial(w).Sections.Select(s => s.Active));
            Assert.Equal(1f, Mask().GetComponent<CanvasGroup>().alpha);

            w.Do("tap " + Tutorial + "Welcome/Text/Label");
            w.Do("wait 0.1");
            w.Do("tap " + Tutorial + "Welcome/PressOk/OkButton");
            w.Do("wait 0.1");
            Assert.Equal(new[] { false, true, false }, MenuTutorial(w).Sections.Select(s => s.Active));
            var alpha = Mask().GetComponent<CanvasGroup>().alpha;
            // Only 0.1 s has passed, so the mask is caught partway through its fade and its alpha
            // is strictly between the bounds.
            Assert.InRange(alpha, 0.01f, 0.99f);
            w.Do("wait 1");
            Assert.True(Mask().activeSelf);
            Assert.Equal(1f, Mask().GetComponent<CanvasGroup>().alpha);
        }

        [Fact]
        public void TheGoalWaitsForItsMenu_AndAPartFinishedEarlyDoesNotMoveTheSectionOn()
        {
            var w = Start();
            w.Do("tap " + Tutorial + "Welcome/PressOk/OkButton");
            w.Do("wait 0.5");
            // Tapping OK before the text leaves Welcome at part 1, so a part finished early does
            // not skip ahead.
            Assert.Equal(1, Section(w, 0).PartIndex);

            w.Do("tap " + Tutorial + "Welcome/Text/Label");
            w.Do("wait 0.1");
            w.Do("tap " + Tutorial + "Welcome/PressOk/OkButton");
            w.Do("wait 0.1");
            w.Do("tap " + Tutorial + "SettingsTour/Text/Label");
            w.Do("wait 0.1");
            // The race button is tapped instead of settings. Race Select takes focus, and
            // SettingsTour stays active because its goal was the settings menu.
            w.Do("tap Menu/Garage/RaceButton");
            w.Do("wait 1");
            Assert.Equal("Race Select", Menus(w).MenuFocus.Identifier);
            Assert.True(Section(w, 1).Active);
        }
    }
}
