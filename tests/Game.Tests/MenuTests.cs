/*
 * Checks the menu stack through taps on the scene's buttons, reading MenuManagerViewModel for the
 * stack and focus and the screen dump for what is shown. Every tap that starts a transition is
 * followed by a wait, so the transition completes before the next tap or check; one test leaves
 * that wait out on purpose. A menu counts as shown only when the dump holds its Title line, so a
 * menu can be on the stack yet hidden, as the Garage is beneath Race Select.
 */
using System.Linq;
using Draterex;
using Xunit;

namespace Game.Tests
{
    /// <summary>Menus: the menu stack, transition and back buttons, the shared top bar, pause, scene changes and the loading screen.</summary>
    public class MenuTests
    {
        static GameWorld Start()
        {
            var w = new GameWorld();
            w.Do("wait 1");
            return w;
        }

        static MenuManagerViewModel Manager(GameWorld w) => w.Resolve<MenuManagerViewModel>("MenuManager");

        /// <summary>
        /// Identifiers in the stack's enumeration order, where the focused menu comes last in these
        /// tests, e.g. "Garage,Race Select".
        /// </summary>
        static string Stack(GameWorld w) => string.Join(",", Manager(w).MenuStack.Select(m => m.Identifier));

        static string Focus(GameWorld w) => Manager(w).MenuFocus?.Identifier;

        /// <summary>
        /// Matches the exact dump line Menu/&lt;name&gt;/Title: "&lt;name&gt;", so the title must
        /// equal the menu name.
        /// </summary>
        static bool Shows(GameWorld w, string menu) => w.Screen().Contains("Menu/" + menu + "/Title: \"" + menu + "\"");

        [Fact]
        public void TheGameOpensOnTheGarageInFocus()
        {
            var w = Start();

            Assert.Equal("Garage", Stack(w));
            Assert.Equal("Garage", Focus(w));
            Assert.True(Shows(w, "Garage"));
            Assert.False(Shows(w, "Race Select"));
        }

        [Fact]
        public void AddOnTop_ThenBack_ReturnsFocusToTheMenuBelow()
        {
            var w = Start();

            w.Do("tap Menu/Garage/RaceButton");
            w.Do("wait 1");
            Assert.Equal("Garage,Race Select", Stack(w));
            Assert.Equal("Race Select", Focus(w));
            Assert.True(Shows(w, "Race Select"));
            Assert.False(Shows(w, "Garage"));

            w.Do("tap Menu/Race Select/BackButton");
            w.Do("wait 1");
            Assert.Equal("Garage", Stack(w));
            Assert.Equal("Garage", Focus(w));
            Assert.True(Shows(w, "Garage"));
            Assert.False(Shows(w, "Race Select"));
        }

        [Fact]
        public void PopUp_OpensOverTheMenu_AndBackClosesIt()
        {
            var w = Start();

            w.Do("tap Menu/Garage/SettingsButton");
            w.Do("wait 1");
            Assert.Equal("Garage,Settings", Stack(w));
            Assert.Equal("Settings", Focus(w));
            // A pop-up leaves the menu beneath it shown, unlike Race Select, which hides the
            // Garage.
            Assert.True(Shows(w, "Garage") && Shows(w, "Settings"));

            w.Do("tap Menu/Settings/BackButton");
            w.Do("wait 1");
            Assert.Equal("Garage", Stack(w));
            Assert.False(Shows(w, "Settings"));
        }

        [Fact]
        public void WhileATransitionRuns_AnotherIsIgnored()
        {
            var w = Start();

            w.Do("tap Menu/Garage/RaceButton");
            // Tapped while Race Select is still opening, so Settings never joins the stack.
            w.Do("tap Menu/Garage/SettingsButton");
            w.Do("wait 1");

            Assert.Equal("Garage,Race Select", Stack(w));
        }

        [Fact]
        public void TheLastMenu_StaysOpenUnlessItMayCloseTheStack()
        {
            var w = Start();

            w.Do("tap Menu/Garage/BackButton");
            w.Do("wait 1");
            Assert.Equal("Garage", Stack(w));
            Assert.True(Shows(w, "Garage"));

            // Back can empty the stack only when the focused menu may close it, and then no menu
            // has focus.
            Manager(w).MenuFocus.CanCloseStack = true;
            w.Do("tap Menu/Garage/BackButton");
            w.Do("wait 1");
            Assert.Equal("", Stack(w));
            Assert.Null(Focus(w));
            Assert.False(Shows(w, "Garage"));
        }
    

        [Fact]
        public void TheTopBar_IsOpenOnlyWhileTheGarageOrRaceSelectHasFocus()
        {
            var w = Start();
            Assert.True(Shows(w, "TopBar"));

            w.Do("tap Menu/Garage/SettingsButton");
            w.Do("wait 1");
            Assert.False(Shows(w, "TopBar"));
            w.Do("tap Menu/Settings/BackButton");
            w.Do("wait 1");
            Assert.True(Shows(w, "TopBar"));

            w.Do("tap Menu/Garage/RaceButton");
            w.Do("wait 1");
            Assert.True(Shows(w, "TopBar"));

            // Plays a race to its end. The throttle held for 20 seconds is expected to finish
            // Harbour Sprint, and Continue on Results leads to Rewards.
            w.Do("tap Menu/Race Select/Races/Harbour Sprint");
            w.Do("wait 2");
            w.Do("tap Race/Consumables/StartButton");
            w.Do("wait 0.2");
            w.Do("hold Race/Controls/ThrottleButton");
            w.Do("wait 20");
            w.Do("tap Race/Results/ContinueButton");
            w.Do("wait 3");
            Assert.Equal("Rewards", Focus(w));
            Assert.False(Shows(w, "TopBar"));
        }
    }
}
