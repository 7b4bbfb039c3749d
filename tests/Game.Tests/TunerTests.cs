/*
 * Plays the Garage's tuner screens through a GameWorld. It covers the tuner carousel with its
 * cards and locks, the detail panel opened from a focused card, the tuner race card and its race,
 * the track record on Race Select, and the rewarded link. The helpers read texts by scene path,
 * read locks by whether the lock objects exist, and read gold from the InventoryService. Printed
 * captures standard output to catch Application.OpenURL calls. Tests that need more progress set
 * it on a service and then Restart, so that the screens are built with it.
 */
using System;
using System.IO;
using System.Linq;
using Draterex;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Tuners, track records, rewarded links and the UI loader.</summary>
    public class TunerTests
    {
        /// <summary>
        /// Tuners ends in '/' so that card names can be appended, and TrimEnd is used where the
        /// carousel object itself is meant.
        /// </summary>
        const string Tuners = "Menu/Garage/Tuners/";
        const string Link = "Menu/Garage/RewardedLink";

        /// <summary>The game, idle on the Garage.</summary>
        static GameWorld Garage(GameWorld w = null)
        {
            // The optional world lets a test change services before the Garage idles.
            w = w ?? new GameWorld();
            w.Do("wait 1");
            return w;
        }

        static string Text(string path) => PlayerCommands.Find(path).GetComponent<Text>().text;

        /// <summary>A card's stat texts: engine, tires, weight, aero.</summary>
        static string[] Stats(string card) => new[] { "engine", "tires", "weight", "aero" }
            .Select(stat => Text(card + "/tuners/tmr_stats_bg/upgrade numbers/tmr_" + stat + "_stat")).ToArray();

        /// <summary>The card's lock and the lock of the tuner's slot.</summary>
        static bool[] Locked(string tuner) =>
            new[] { Tuners + tuner + "/Lock", "Menu/Garage/TunerSlots/" + tuner }.Select(path => GameObject.Find(path) != null).ToArray();

        /// <summary>
        /// Tests compare this Count before and after an action, so they never depend on the
        /// starting gold.
        /// </summary>
        static InventoryResourceViewModel Gold(GameWorld w) => w.Resolve<InventoryService>().GetResource("Player", "Gold");

        static RewardedLinkButtonViewModel LinkButton() => PlayerCommands.Find(Link).GetComponent<RewardedLinkButtonView>().RewardedLinkButton;

        /// <summary>What the action printed on standard output (Application.OpenURL prints there).</summary>
        static string Printed(Action action)
        {
            // The previous writer is restored in finally, so an action that throws does not leave
            // later output redirected.
            var before = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try { action(); }
            finally { Console.SetOut(before); }
            return output.ToString();
        }

        // Jobs

        [Fact]
        public void TheCarouselShowsEachTuner_AndLocksTheTunersPastTheProgress()
        {
            Garage();

            Assert.Equal("Coupe", Text(Tuners + "tuner1/carNameLabel"));
            Assert.Equal("Alex Stone", Text(Tuners + "tuner1/tunerNameLabel"));
            Assert.Equal(new[] { "3", "3", "2", "2" }, Stats(Tuners + "tuner1"));
            Assert.Equal("Sam Reed", Text(Tuners + "tuner2/tunerNameLabel"));
            Assert.Equal(new[] { "5", "4", "4", "3" }, Stats(Tuners + "tuner2"));
            // At the starting progress, neither of tuner1's locks exists, while both of tuner2's
            // do.
            Assert.Equal(new[] { false, false }, Locked("tuner1"));
            Assert.Equal(new[] { true, true }, Locked("tuner2"));
        }

        [Fact]
        public void MoreInfoOnTheFocusedUnlockedCard_OpensTheDetailPanel_WhoseLinkOpensTheTunersUrl()
        {
            var w = Garage();

            // A tap on the focused, unlocked card opens the detail panel, and the wait lets the
            // menu change finish.
            w.Do("tap " + Tuners + "tuner1");
            w.Do("wait 1");

            const string details = "Menu/Tuner Info/Details/";
            Assert.Equal("Street racer", Text(details + "extraInfo"));
            Assert.Equal("Alex Stone", Text(details + "tunerNameLabel"));
            Assert.Equal("Coupe", Text(details + "carNameLabel"));
            var cards = PlayerCommands.Find(details + "tunerCardContainer").transform;
            // The card container holds exactly one child, named TunerCard.
            Assert.Equal(new[] { "TunerCard" }, Enumerable.Range(0, cards.childCount).Select(i => cards.GetChild(i).name));
            Assert.Contains("OpenURL https://example.com/tuner1", Printed(() => w.Do("tap " + details + "LinkButton")));

            // Another tuner shown on the open panel takes the place of the card shown before.
            w.Do("call Menu/Tuner Info/Details TunerExtraDataView.SetTunerData tuner2");
            Assert.Equal("Sam Reed", Text(details + "tunerNameLabel"));
            // Only one child stays active after the switch, so the earlier tuner's card is not
            // left showing beside the new one.
            Assert.Single(cards.Cast<Transform>(), card => card.gameObject.activeSelf);
        }

        [Fact]
        public void TheTunerRaceCardShowsItsRewardsAndTuner_AndTappingItEntersTheTunerRace()
        {
            var w = Garage();

            const string card = "Menu/Garage/TunerRace/";
            // These are the prizes of the first tuner's race, read in order from first to third.
            Assert.Equal(new[] { "1500", "700", "350" }, new[] { "firstPrize", "secondPrize", "thirdPrize" }.Select(p => Text(card + p)));
            Assert.Equal("Alex Stone", Text(card + "nameLabel"));
            Assert.Equal("Coupe", Text(card + "carLabel"));
            Assert.Equal(new[] { "3", "3", "2", "2" }, Stats(card + "racerImage/TunerCard"));

            w.Do("tap Menu/Garage/TunerRace");
            w.Do("wait 2");

            // The rival's levels in this race are checked in RaceTests (the tuner's stats).
            var race = Assert.IsType<TunerRaceViewModel>(w.Resolve<TMRCoreViewModel>("TMRCore").Race);
            Assert.Equal(RaceType.Tuner, race.Type);
            // In the order the rival's car reads them: aero, chassis (weight), engine, tires.
            Assert.Equal(new[] { 2, 2, 3, 3 }, race.TunerStats);
            Assert.Contains("Race/Consumables/Title: \"Consumables\"", w.Screen());
        }

        [Fact]
        public void WinningTheTunerRace_UnlocksTheNextTuner_AndOffersItsRaceInstead()
        {
            var w = new GameWorld();
            // The engine level is set before the Garage idles. The race is then run by holding the
            // throttle for 20 s, and the player must come first.
            w.Resolve<ProgressionService>().GetProgressiveStat("PlayerCar", "Engine").CurrentLevel = 3;
            Garage(w);
            w.Do("tap Menu/Garage/TunerRace");
            w.Do("wait 2");
            w.Do("tap Race/Consumables/StartButton");
            w.Do("wait 0.2");
            w.Do("hold Race/Controls/ThrottleButton");
            w.Do("wait 20");
            // Results[0] is the winner.
            Assert.True(w.Resolve<TMRCoreViewModel>("TMRCore").Results[0].IsPlayer);
            w.Do("tap Race/Results/ContinueButton");
            w.Do("wait 3");
            // The player leaves the rewards screen so that the Garage shows its state after the
            // win.
            w.Do("tap Menu/Rewards/BackButton");
            w.Do("wait 1");

            Assert.Equal(new[] { false, false }, Locked("tuner2"));
            Assert.Equal("Sam Reed", Text("Menu/Garage/TunerRace/nameLabel"));
            // The card now shows the next tuner's race and its larger first prize.
            Assert.Equal("3000", Text("Menu/Garage/TunerRace/firstPrize"));
            w.Do("tap Menu/Garage/TunerRace");
            w.Do("wait 2");
            Assert.Equal("Tuner Showdown", w.Resolve<TMRCoreViewModel>("TMRCore").Race.Name);
        }

        [Fact]
        public void DraggingTheCarousel_FocusesTheCardNearestTheCentre_WhoseMoreInfoOpensItsPanel()
        {
            var w = new GameWorld();
            // The progress is set and the world restarted, so the carousel is built with tuner2
            // unlocked.
            w.Resolve<RaceManagerService>().CurrentTunerProgress = 1;
            w = Garage(w.Restart());

            // After a drag of -250, the carousel settles at -CardSpacing (within 1), which means
            // it snapped to the second card, the one nearest the centre.
            w.Do("drag " + Tuners.TrimEnd('/') + " -250");
            w.Do("wait 1");
            Assert.Equal(-TunerScreens.CardSpacing, PlayerCommands.Find(Tuners.TrimEnd('/')).transform.localPosition.x, 1);
            w.Do("tap " + Tuners + "tuner2");
            w.Do("wait 1");

            const string details = "Menu/Tuner Info/Details/";
            Assert.Equal(new[] { "Track veteran", "Roadster", "Sam Reed" }, new[] { "extraInfo", "carNameLabel", "tunerNameLabel" }.Select(label => Text(details + label)));
        }

        [Fact]
        public void TheTrackRecordShowsTheCurrentRacesRecord()
        {
            var w = Garage();
            // The record is the best time.
            foreach (var time in new[] { 80f, 75.5f, 90f }) w.Resolve<TMRCoreService>().SetTrackRecord("Desert Run", time);
            w.Do("tap Menu/Garage/RaceButton");
            w.Do("wait 1");

            w.Do("tap Menu/Race Select/Races/Desert Run");
            w.Do("wait 2");
            // Backing out of the consumables screen returns to Race Select with Desert Run still
            // the current race.
            w.Do("tap Race/Consumables/BackButton");
            w.Do("wait 2");

            Assert.Equal("Desert Run", Text("Menu/Race Select/TrackRecord/trackName"));
            Assert.Equal("01:15.50", Text("Menu/Race Select/TrackRecord/recordText"));
        }

        [Fact]
        public void TheRewardedLinkOpensItsUrl_GivesItsReward_AndShowsRewardedAfterARestart()
        {
            var w = Garage();
            int before = Gold(w).Count;
            // The reward is read from ValueLoaderService so that the test follows the configured
            // amount.
            int reward = w.Resolve<ValueLoaderService>().GetObject("LinkReward").AsInt;

            Assert.Contains("OpenURL " + TunerScreens.LinkUrl, Printed(() => w.Do("tap " + Link)));

            Assert.Equal(before + reward, Gold(w).Count);
            Assert.True(LinkButton().Rewarded);
            // After the restart the button still reports Rewarded, so the flag survives a new
            // start.
            Garage(w.Restart());
            Assert.True(LinkButton().Rewarded);
        }

        // Rules

        [Fact]
        public void TheLocksFollowTheTunerProgress()
        {
            var w = new GameWorld();
            w.Resolve<RaceManagerService>().CurrentTunerProgress = 1;
            // With progress 1 set before the restart, both of tuner2's locks are gone as well as
            // tuner1's.
            Garage(w.Restart());

            Assert.Equal(new[] { false, false }, Locked("tuner1"));
            Assert.Equal(new[] { false, false }, Locked("tuner2"));
        }

        [Fact]
        public void MoreInfoOpensOnlyOnTheFocusedUnlockedCard()
        {
            // Not in focus, then in focus but locked.
            var w = Garage();
            // The first tap hits tuner2 while it is out of focus. After the drag it is in focus
            // but still locked at the default progress, so neither tap may open the panel.
            w.Do("tap " + Tuners + "tuner2");
            w.Do("drag " + Tuners.TrimEnd('/') + " -250");
            w.Do("wait 1");
            w.Do("tap " + Tuners + "tuner2");
            w.Do("wait 1");
            // GameObject.Find returns null for a missing or inactive object, so the panel was
            // never opened.
            Assert.Null(GameObject.Find("Menu/Tuner Info"));
        }

        [Fact]
        public void TheLinkGivesItsRewardOnce()
        {
            var w = Garage();
            int before = Gold(w).Count;
            int reward = w.Resolve<ValueLoaderService>().GetObject("LinkReward").AsInt;

            // The second tap must add no more gold.
            w.Do("tap " + Link);
            w.Do("tap " + Link);

            Assert.Equal(before + reward, Gold(w).Count);
        }
    }
}
