/*
 * Checks the race selection menu and entering a race by driving a fresh GameWorld with text
 * commands. OpenRaceSelect taps from the garage to Race Select, then tests read card texts by
 * path, along with services resolved from the world (energy, race manager, value loader) and the
 * menu manager's stack. Entering a race spends one energy and loads the race scene with its
 * pre-race Consumables menu. Backing out, or having no energy, must leave Garage and Race Select
 * on the stack with nothing under Race/ on screen.
 */
using System.Linq;
using Draterex;
using Host;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Race selection and the race core: the race list, entering a race, track records and link rewards.</summary>
    public class RaceSelectTests
    {
        /// <summary>
        /// Each card is a child of this object, named after its race.
        /// </summary>
        const string Races = "Menu/Race Select/Races/";

        static GameWorld OpenRaceSelect()
        {
            var w = new GameWorld();
            w.Do("wait 1");
            w.Do("tap Menu/Garage/RaceButton");
            w.Do("wait 1");
            return w;
        }

        static string Text(string path) => PlayerCommands.Find(path).GetComponent<Text>().text;

        static TMRCoreViewModel Core(GameWorld w) => w.Resolve<TMRCoreViewModel>("TMRCore");

        static MenuManagerViewModel Menus(GameWorld w) => w.Resolve<MenuManagerViewModel>("MenuManager");

        /// <summary>
        /// Menu identifiers in stack-list order, comma-joined, such as "Garage,Race Select".
        /// </summary>
        static string Stack(GameWorld w) => string.Join(",", Menus(w).MenuStack.Select(m => m.Identifier));

        // Jobs

        [Fact]
        public void RaceSelectShowsACardPerRace()
        {
            OpenRaceSelect();

            const string card = Races + "Desert Run/";
            Assert.Equal("Desert Run", Text(card + "nameText"));
            Assert.Equal("Rivals: 3", Text(card + "competitorText"));
            Assert.Equal("Track: Desert", Text(card + "sceneNameText"));
            Assert.Equal("Medium", Text(card + "difficultyText"));
            // A Medium difficulty is shown in yellow.
            Assert.Equal(Color.yellow, PlayerCommands.Find(card + "difficultyText").GetComponent<Text>().color);
            Assert.Equal(new[] { "600", "300", "150" }, new[] { "firstPrize", "secondPrize", "thirdPrize" }.Select(p => Text(card + p)));
        }

        [Fact]
        public void TappingACard_SpendsEnergy_AndOpensThePreRaceMenuInTheRaceScene()
        {
            var w = OpenRaceSelect();
            var energy = w.Resolve<EnergyService>();
            int before = energy.EnergyLeft;

            // A double tap enters one race; the loading screen shows until the race scene is in.
            w.Do("tap " + Races + "Desert Run");
            w.Do("tap " + Races + "Desert Run");
            // The loading screen is checked straight after the taps, before any wait.
            Assert.Contains("Menu/LoadingScreen/screen/Text: \"Loading\"", w.Screen());
            w.Do("wait 2");

            // Two taps cost a single energy.
            Assert.Equal(before - 1, energy.EnergyLeft);
            Assert.Equal("Desert Run", Core(w).Race.Name);
            // The core's race and the race manager's current race are the same object.
            Assert.Same(Core(w).Race, w.Resolve<RaceManagerService>().GetCurrentRace());
            Assert.Contains("Race/Consumables/Title: \"Consumables\"", w.Screen());
            Assert.Equal("Consumables", Menus(w).MenuFocus.Identifier);
        }

        [Fact]
        public void BackFromThePreRaceMenu_ReturnsToGarageAndRaceSelect()
        {
            var w = OpenRaceSelect();
            w.Do("tap " + Races + "Harbour Sprint");
            w.Do("wait 2");

            w.Do("tap Race/Consumables/BackButton");
            w.Do("wait 2");

            Assert.Equal("Garage,Race Select", Stack(w));
            // No screen line may start with "Race/", so the race scene's objects are gone.
            Assert.DoesNotContain(w.Screen().Split('\n'), line => line.StartsWith("Race/"));
            // The card list is still there after coming back.
            Assert.Equal("Harbour Sprint", Text(Races + "Harbour Sprint/nameText"));
        }

        // Rules

        [Fact]
        public void TheListHoldsTheDataRaces_InFileOrder_ButTheTunerRaces()
        {
            var w = OpenRaceSelect();
            // Race data is the "Races" JSON object, keyed by race name; its keys keep the file's
            // order, and races of type "Tuner" are dropped.
            var data = (JSONClass)w.Resolve<ValueLoaderService>().GetObject("Races");
            var expected = data.keys.Where(name => (string)data[name]["type"] != "Tuner");

            var cards = PlayerCommands.Find("Menu/Race Select/Races").transform;
            // Only active children count as shown cards.
            var shown = Enumerable.Range(0, cards.childCount).Select(cards.GetChild)
                .Where(c => c.gameObject.activeSelf).Select(c => c.name);

            Assert.Equal(expected, shown);
            // The tuner race, left out of the list, is still reachable through GetTunerRace.
            Assert.Equal("Tuner Duel", w.Resolve<RaceManagerService>().GetTunerRace().Name);
        }

        [Fact]
        public void WithNoEnergy_TheRaceIsNotEntered()
        {
            var w = OpenRaceSelect();
            var energy = w.Resolve<EnergyService>();
            // ConsumeEnergy returns false once none is left, so the loop drains all the energy.
            while (energy.ConsumeEnergy()) { }

            w.Do("tap " + Races + "Desert Run");
            w.Do("wait 2");

            Assert.Equal(0, energy.EnergyLeft);
            // The core never gets a race, and the menus stay where they were.
            Assert.Null(Core(w).Race);
            Assert.Equal("Garage,Race Select", Stack(w));
            Assert.DoesNotContain(w.Screen().Split('\n'), line => line.StartsWith("Race/"));
        }
    }
}
