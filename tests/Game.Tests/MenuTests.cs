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

        static void Open(GameWorld w, string menu)
        {
            Manager(w).ExecuteTransitionSimul(menu);
            w.Do("wait 1");
        }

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
        public void Replace_AfterAnAdd_TakesTheOldMenuOffTheStack()
        {
            var w = Start();

            w.Do("tap Menu/Garage/RaceButton");
            w.Do("wait 1");
            w.Do("tap Menu/Race Select/RaceButton");
            w.Do("wait 1");

            Assert.Equal("Garage,Consumables", Stack(w));
            Assert.Equal("Consumables", Focus(w));
            Assert.False(Shows(w, "Race Select"));
        }

        [Fact]
        public void BackFromTheHUDPauses_AndBackFromPauseReturnsToTheGame()
        {
            var w = Start();
            Open(w, "Consumables");

            w.Do("tap Menu/Consumables/RaceButton");
            w.Do("wait 1");
            Assert.Equal("HUD", Stack(w));
            Assert.False(Manager(w).MenuActive);

            w.Do("tap Menu/HUD/BackButton");
            w.Do("wait 1");
            Assert.Equal("Pause", Stack(w));
            Assert.True(Manager(w).MenuActive);

            w.Do("tap Menu/Pause/BackButton");
            w.Do("wait 1");
            Assert.Equal("HUD", Stack(w));
            Assert.True(Shows(w, "HUD"));
            Assert.False(Manager(w).MenuActive);
        }

        [Fact]
        public void SceneTransition_ShowsTheLoadingScreenUntilTheStackIsRebuilt()
        {
            var w = Start();
            Open(w, "Pause");

            w.Do("tap Menu/Pause/QuitButton");
            Assert.Contains("Menu/LoadingScreen/screen/Text: \"Loading\"", w.Screen());

            w.Do("wait 2");
            Assert.DoesNotContain("Loading", w.Screen());
            Assert.Single(UnityEngine.Object.FindObjectsOfType<MenuScene>());
            Assert.Equal("Garage,Race Select", Stack(w));
            Assert.Equal("Race Select", Focus(w));
            Assert.True(Shows(w, "Race Select"));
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

        [Fact]
        public void SceneChangeFromResults_RebuildsTheGarageWithRewardsOnTop()
        {
            var w = Start();
            Open(w, "Results");

            w.Do("tap Menu/Results/ContinueButton");
            w.Do("wait 2");

            Assert.Equal("Garage,Rewards", Stack(w));
            Assert.Equal("Rewards", Focus(w));
        }
    }
}
