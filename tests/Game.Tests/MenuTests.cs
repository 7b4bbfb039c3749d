using System.Linq;
using Draterex;
using Xunit;

namespace Game.Tests
{
    /// <summary>Menus: the menu stack, transition and back buttons, pause, scene changes and the loading screen.</summary>
    public class MenuTests
    {
        static GameWorld Start()
        {
            var w = new GameWorld();
            w.Do("wait 1");
            return w;
        }

        static MenuManagerViewModel Manager(GameWorld w) => w.Resolve<MenuManagerViewModel>("MenuManager");

        static string Stack(GameWorld w) => string.Join(",", Manager(w).MenuStack.Select(m => m.Identifier));

        static string Focus(GameWorld w) => Manager(w).MenuFocus?.Identifier;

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

            Manager(w).MenuFocus.CanCloseStack = true;
            w.Do("tap Menu/Garage/BackButton");
            w.Do("wait 1");
            Assert.Equal("", Stack(w));
            Assert.Null(Focus(w));
            Assert.False(Shows(w, "Garage"));
        }
    }
}
