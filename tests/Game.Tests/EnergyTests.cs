/*
 * Drives the game through GameWorld to check the energy counter, its offline refill and countdown,
 * the energy and boost ads, the gas tank purchase and the pre-race consumable selection. Save
 * state is seeded as ES2 keys, and then Restart builds a world that reads them. Menus are reached
 * by tapping paths in the order a player would, with waits so that transitions finish. The helpers
 * read UI state straight from scene objects: Text reads a label, Object also reaches inactive
 * children, and Slot names the consumable that a selection slot shows. The costs asserted across
 * tests fit Health 50, Tires 30 and Engine 60 gold.
 */
using System;
using System.Linq;
using Draterex;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Energy, rewarded ads, the gas tank, consumables and the pre-race selection.</summary>
    public class EnergyTests
    {
        const string Counter = "Menu/Garage/EnergyCounter/energyCounter";
        const string Timer = "Menu/Garage/EnergyCounter/EnergyTimerLabel/energyTimer";
        /// <summary>
        /// Ends in a slash, so callers append the child path directly.
        /// </summary>
        const string Menu = "Race/Consumables/";

        /// <summary>A game whose save says: this much energy, last gain this long ago.</summary>
        static GameWorld WithEnergy(int energy, TimeSpan ago)
        {
            var w = new GameWorld();
            // The keys are written after the first world exists, so only the world returned by
            // Restart reads them. The last gain is stored as UtcNow minus ago in text; for
            // example, 12:20 stores a moment twelve minutes and twenty seconds back.
            ES2.Save(DateTime.UtcNow.Subtract(ago).ToString(), "time?tag=time");
            ES2.Save(energy, "time?tag=nrg");
            return w.Restart();
        }

        static string Text(string path) => PlayerCommands.Find(path).GetComponent<Text>().text;

        /// <summary>Also an inactive object, under the active scene root.</summary>
        static GameObject Object(string path)
        {
            // Splits at the first slash, finding the root with GameObject.Find and the rest with
            // Transform.Find below it, which also reaches inactive children. A path without a
            // slash gives -1 here, and Substring throws.
            var at = path.IndexOf('/');
            return GameObject.Find(path.Substring(0, at)).transform.Find(path.Substring(at + 1)).gameObject;
        }

        static InventoryResourceViewModel Gold(GameWorld w) => w.Resolve<InventoryService>().GetResource("Player", "Gold");

        static ConsumableViewModel Consumable(GameWorld w, string name) => w.Resolve<ConsumableService>().GetConsumable(name);

        static ConsumableManagerViewModel Manager(GameWorld w) => w.Resolve<ConsumableManagerViewModel>("ConsumableManager");

        /// <summary>The race's pre-race Consumables menu with this much gold, reached through Race Select.</summary>
        static GameWorld AtConsumables(int gold)
        {
            var w = new GameWorld();
            // Gold is set before navigating, so that the Consumables menu compares its costs
            // against this amount.
            Gold(w).Count = gold;
            w.Do("tap Menu/Garage/RaceButton");
            w.Do("wait 1");
            EnterHarbourSprint(w);
            return w;
        }

        static void EnterHarbourSprint(GameWorld w)
        {
            w.Do("tap Menu/Race Select/Races/Harbour Sprint");
            w.Do("wait 2");
        }

        /// <summary>The consumable a selection slot shows, "" when the slot is hidden.</summary>
        static string Slot(int i)
        {
            var slot = Object(Menu + "Selection/Slot" + i);
            // A hidden slot reports empty. Otherwise the names of its active children are joined
            // with commas, so a slot showing one consumable gives just that name.
            if (!slot.activeSelf) return "";
            return string.Join(",", slot.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name));
        }

        // Jobs

        [Fact]
        public void NoSave_EnergyIsFullTen_AndTheGasTankMakesItFifteenAndFull()
        {
            var w = new GameWorld();
            Assert.Equal("10/10", Text(Counter));
            Assert.Contains("Menu/Garage/EnergyMeter/energyBar: 10 of 10", w.Screen());

            // Owning the gastank product raises the maximum to 15 and fills it. The short wait
            // lets the game react before the counter is read.
            StandInStore.MarkOwned("gastank");
            w.Do("wait 0.1");
            Assert.Equal("15/15", Text(Counter));
            Assert.Contains("Menu/Garage/EnergyMeter/energyBar: 15 of 15", w.Screen());
        }

        [Fact]
        public void ThePlayersCommands_CannotReachTheKernel_SoTheUnpaidTankStaysAtTen()
        {
            var w = new GameWorld();
            var gold = Gold(w).Count;
            // Each command tries to write a kernel service field, call a kernel method or set a
            // menu field, and each must come back as an error.
            Assert.StartsWith("error:", w.Do("set uFrameKernel/EnergyService EnergyService._energyMax 15"));
            Assert.StartsWith("error:", w.Do("call uFrameKernel/EnergyService EnergyService.GainEnergy true"));
            Assert.StartsWith("error:", w.Do("call uFrameKernel/InventoryService InventoryService.RemoveResource Player Gold -5000"));
            Assert.StartsWith("error:", w.Do("set Menu/Garage SubMenuView.canvas x"));
            // The wait gives any change that did get through time to show before the counter and
            // gold are compared.
            w.Do("wait 0.1");
            Assert.Equal("10/10", Text(Counter));
            Assert.Equal(gold, Gold(w).Count);
        }

        [Fact]
        public void BelowTheMaximum_TheTimeAwayIsMadeUpAtTheStart_AndTheCountdownGoesOn()
        {
            // Trace: 12:20 away at 5 energy adds two whole five-minute steps, giving 7. The 2:20
            // left over leaves 5:00 - 2:20 = 2:40 until the next point.
            var w = WithEnergy(5, TimeSpan.FromSeconds(12 * 60 + 20));
            w.Do("wait 1.1");
            Assert.Equal("7/10", Text(Counter));
            // The pattern allows one second to pass during the wait.
            Assert.Matches("^02:(40|39)$", Text(Timer));
            // The energy made up at start is written back to the save.
            Assert.Equal(7, ES2.Load<int>("time?tag=nrg"));

            w.Do("wait 1");
            Assert.Matches("^02:(40|39|38)$", Text(Timer));
        }

        [Fact]
        public void EnergyAd_BelowTheMaximumAddsOne_AndAtFullTheButtonIsMasked()
        {
            // Nine energy with the last gain just now, so a single ad reaches the maximum.
            var w = WithEnergy(9, TimeSpan.Zero);
            Assert.False(Object("Menu/Garage/EnergyAdButton/buttonMask").activeSelf);

            w.Do("tap Menu/Garage/EnergyAdButton");
            Assert.Equal("10/10", Text(Counter));
            Assert.True(Object("Menu/Garage/EnergyAdButton/buttonMask").activeSelf);
            Assert.False(Object("Menu/Garage/EnergyAdButton").GetComponent<Button>().interactable);

            // At full, a second tap changes nothing.
            w.Do("tap Menu/Garage/EnergyAdButton");
            Assert.Equal("10/10", Text(Counter));
        }

        [Fact]
        public void TappingIcons_ShowsEachInAFreeSlotWithItsDescriptionAndTheTotalCost_TappingAgainUnselects()
        {
            var w = AtConsumables(500);
            w.Do("tap " + Menu + "Icons/HealthConsumable");
            w.Do("tap " + Menu + "Icons/TiresConsumable");
            Assert.Equal("HealthConsumable", Slot(1));
            Assert.Equal("TiresConsumable", Slot(2));
            // The description follows the icon tapped last.
            Assert.Equal("Tires +1 level for one race", Text(Menu + "Selection/descriptionText"));
            // 80 is Health 50 plus Tires 30. White means the gold covers it.
            Assert.Equal("80", Text(Menu + "Selection/CostText"));
            Assert.Equal(Color.white, Object(Menu + "Selection/CostText").GetComponent<Text>().color);

            // Tapping a selected icon again unselects it, which hides its slot and leaves only
            // Tires' 30 in the total.
            w.Do("tap " + Menu + "Icons/HealthConsumable");
            Assert.Equal("", Slot(1));
            Assert.Equal("30", Text(Menu + "Selection/CostText"));
        }

        [Fact]
        public void Start_TakesTheGold_ActivatesTheSelection_ClearsIt_AndOpensTheHud()
        {
            var w = AtConsumables(500);
            w.Do("tap " + Menu + "Icons/HealthConsumable");
            w.Do("tap " + Menu + "Icons/EngineConsumable");
            w.Do("tap " + Menu + "StartButton");
            w.Do("wait 1");

            // 500 - (50 + 60) = 390.
            Assert.Equal(390, Gold(w).Count);
            Assert.Equal(new[] { "HealthConsumable", "EngineConsumable" }, Manager(w).ActiveConsumables.Select(c => c.Identifier));
            Assert.True(Consumable(w, "HealthConsumable").Active);
            Assert.Empty(Manager(w).SelectedConsumables);
            // The HUD replaces the Consumables menu on the stack.
            Assert.Equal(new[] { "HUD" }, w.Resolve<MenuManagerViewModel>("MenuManager").MenuStack.Select(m => m.Identifier));

            // The health consumable raises the skill meter's cap for the race, and the meter fills to it.
            var core = w.Resolve<TMRCoreViewModel>("TMRCore");
            w.Host.RunUntil(() => core.RaceStarted, 10f);
            w.Do("wait 0.1");
            Assert.Equal(new[] { 150f, 150f }, new[] { core.SkillMeter, core.SkillMeterMax });
        }

        [Fact]
        public void ActiveConsumables_ExpireAfterOneRace_AndUnexpiredOnesAreSelectedAgainForFree()
        {
            var w = AtConsumables(500);
            // A duration of 2 lets Engine outlast this race, while Health expires after it.
            Consumable(w, "EngineConsumable").Duration = 2;
            w.Do("tap " + Menu + "Icons/HealthConsumable");
            w.Do("tap " + Menu + "Icons/EngineConsumable");
            w.Do("tap " + Menu + "StartButton");
            w.Do("wait 1");

            // The race is left from its pause menu, back on Race Select, and entered again.
            w.Do("tap Race/HUD/BackButton");
            w.Do("wait 1");
            w.Do("tap Race/Pause/QuitButton");
            w.Do("wait 3");
            EnterHarbourSprint(w);
            // Only Engine is still active, and it is placed in slot 1 again at no cost because it
            // was paid for already.
            Assert.Equal(new[] { "EngineConsumable" }, Manager(w).ActiveConsumables.Select(c => c.Identifier));
            Assert.Equal("EngineConsumable", Slot(1));
            Assert.Equal("0", Text(Menu + "Selection/CostText"));
        }

        [Fact]
        public void BoostAd_MakesTheLastSelectedOneFree()
        {
            var w = AtConsumables(500);
            w.Do("tap " + Menu + "Icons/HealthConsumable");
            w.Do("tap " + Menu + "Icons/EngineConsumable");
            // Health 50 plus Engine 60.
            Assert.Equal("110", Text(Menu + "Selection/CostText"));

            w.Do("tap " + Menu + "BoostAdButton");
            // The ad frees Engine, the last one selected, so the total is 110 - 60 = 50, and Start
            // then takes 50 of the 500.
            Assert.Equal("50", Text(Menu + "Selection/CostText"));
            w.Do("tap " + Menu + "StartButton");
            Assert.Equal(450, Gold(w).Count);
        }

        // Rules of selection

        [Fact]
        public void Selection_HoldsAtMostFour_AndTappingASlotFreesItForTheNext()
        {
            var w = AtConsumables(500);
            // Taps beyond the fourth are refused. Tires is among the ones left out, and the four
            // selected cost 190.
            foreach (var name in EnergyScreens.ConsumableNames) w.Do("tap " + Menu + "Icons/" + name);
            Assert.Equal(4, Manager(w).SelectedConsumables.Count);
            Assert.DoesNotContain(Consumable(w, "TiresConsumable"), Manager(w).SelectedConsumables);
            Assert.Equal("190", Text(Menu + "Selection/CostText"));

            // Slot2 held Aero. Tapping it unselects Aero and makes it Available again, and the
            // next icon tapped fills the freed slot 2.
            w.Do("tap " + Menu + "Selection/Slot2");
            Assert.Equal("", Slot(2));
            Assert.True(Consumable(w, "AeroConsumable").Available);

            w.Do("tap " + Menu + "Icons/TiresConsumable");
            Assert.Equal("TiresConsumable", Slot(2));
        }

        [Fact]
        public void CostAboveTheGold_IsRed_AndStartBuysNothing()
        {
            // 60 gold covers Health's 50, so the cost stays white until Aero pushes the total
            // above it.
            var w = AtConsumables(60);
            w.Do("tap " + Menu + "Icons/HealthConsumable");
            Assert.Equal(Color.white, Object(Menu + "Selection/CostText").GetComponent<Text>().color);
            w.Do("tap " + Menu + "Icons/AeroConsumable");
            Assert.Equal(Color.red, Object(Menu + "Selection/CostText").GetComponent<Text>().color);

            // Start with too little gold takes nothing and activates nothing, but it keeps the
            // selection, so the same Start succeeds once the gold is raised.
            w.Do("tap " + Menu + "StartButton");
            Assert.Equal(60, Gold(w).Count);
            Assert.Empty(Manager(w).ActiveConsumables);
            Assert.Equal(2, Manager(w).SelectedConsumables.Count);

            // Gold earned meanwhile is enough for the same selection.
            Gold(w).Count = 500;
            w.Do("tap " + Menu + "StartButton");
            Assert.Equal(2, Manager(w).ActiveConsumables.Count);
        }

        // Rules of refill timing

        [Fact]
        public void ADayAway_FillsTheTank()
        {
            // 25 hours away from 2 energy refills the counter to 10, and the counter shows Full.
            var w = WithEnergy(2, TimeSpan.FromHours(25));
            w.Do("wait 1.1");
            Assert.Equal("10/10", Text(Counter));
            Assert.Equal("Full", Text("Menu/Garage/EnergyCounter/EnergyFullText"));
        }

        [Fact]
        public void LessThanFiveMinutesAway_AddsNothing_AndCountsDownTheRest()
        {
            // 3:30 away is less than one five-minute step, so the count stays at 4 and 5:00 - 3:30
            // = 1:30 remains.
            var w = WithEnergy(4, TimeSpan.FromSeconds(3 * 60 + 30));
            w.Do("wait 1.1");
            Assert.Equal("4/10", Text(Counter));
            Assert.Matches("^01:(30|29)$", Text(Timer));
        }
    }
}
