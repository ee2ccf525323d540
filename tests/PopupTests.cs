/*
 * Drives the example host as a child process, one temp save folder per Phone, and reads back what
 * it printed. Each case builds a save with Phone.Player or starts from a fresh Phone, types
 * commands, then checks cells, coins, button states and open popups through Screen, and sometimes
 * the saved JSON through Phone.Save. Several cases run the game twice on one phone, editing the
 * save with EditSave in between, so the second run starts from what the first run saved plus the
 * edit.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The main screen's buttons, the stores and the popups.</summary>
    public class PopupTests
    {
        [Fact]
        public void QuickBuyPutsTheOptimalShuttleIntoAFreeCell()
        {
            using var newPlayer = new Phone();
            // A fresh Phone has no tutorial marked passed, so the quick buy button is hidden and
            // "buy" leaves cell 2 empty.
            var screen = newPlayer.Play("wait 0.5", "buy", "state");
            Assert.Equal("BuyShuttleButton(hidden)", screen.Button("BuyShuttleButton"));
            Assert.Equal(".", screen.Cells[2]);

            // the best of five opened shuttles, less ShuttleShopLag 3: the second one
            using var phone = Phone.Player(1, save =>
            {
                // Collect opens ids 0 to 4; the price of 120 below belongs to the shuttle shown as
                // S2.
                Phone.Collect(save, 5);
                save["Resources"]["Money"] = 1000;
            });
            // Screen.All yields the three "state" screens in order: before any buy, after the
            // first, after the second.
            var screens = Screen.All(phone.Run("wait 0.5", "state", "buy", "state", "buy", "state"));
            Assert.Equal("BuyShuttleButton", screens[0].Button("BuyShuttleButton"));
            Assert.Equal("120", screens[0].Text("BuyShuttleButton/ShuttlePrice"));
            Assert.Equal("S2", screens[1].Cells[2]);
            // 1000 - 120 = 880, and the next quick buy is priced at 141.
            Assert.Equal(880, screens[1].Coins);
            Assert.Equal("141", screens[1].Text("BuyShuttleButton/ShuttlePrice"));
            // no free cell: the button is off
            Assert.Equal("BuyShuttleButton(off)", screens[1].Button("BuyShuttleButton"));
            // The second "buy", with no free cell, spends nothing: coins stay at 880.
            Assert.Equal(880, screens[2].Coins);

            // The next run starts from the first run's save with only 20 coins, below the 141
            // shown before.
            phone.EditSave(save => save["Resources"]["Money"] = 20);
            screen = phone.Play("wait 0.5", "drag 2 0", "buy", "state");
            Assert.Equal("BuyShuttleButton(off)", screen.Button("BuyShuttleButton"));
            Assert.Equal(20, screen.Coins);
        }

        [Fact]
        public void TheShuttleStoreSellsEveryOpenedShuttle()
        {
            using var phone = Phone.Player(edit: save => save["Resources"]["Money"] = 500);
            Assert.Equal("StoreButton(hidden)", phone.Play("state").Button("StoreButton"));

            // With this flag set and five shuttles opened, the store opens in the next run; the
            // first run, without them, shows the button hidden.
            phone.EditSave(save =>
            {
                save["Progress"]["UserPathData"]["DidPlayerGetTheShuttleOf5ThLevel"] = true;
                Phone.Collect(save, 5);
            });
            var screen = phone.Play("store", "wait 0.5", "item 1", "item 4", "state");
            Assert.Equal(new[] { "StorePopup" }, screen.Popups);
            // Counts name lines in the whole output, which holds one screen here: one store item
            // per opened shuttle, five in all.
            Assert.Equal(5, screen.Output.Split('\n').Count(x => x.StartsWith("Canvas/Popups/StorePopup(Clone)/Content/StoreItem(Clone)/shuttleNameText")));
            Assert.Equal("S2", screen.Cells[2]);
            // 500 - 120 = 380: "item 1" bought the shuttle shown as S2 into cell 2, and "item 4"
            // spent nothing.
            Assert.Equal(380, screen.Coins);
            // the quick buy sells the same shuttle, at its new price
            Assert.Equal("141", screen.Text("BuyShuttleButton/ShuttlePrice"));
            // Read from the save on disk after the run: the one purchase is counted once.
            Assert.Equal(1, (int)phone.Save["Statistic"]["NumberOfStoreCoinPurchases"]);
        }

        [Fact]
        public void UpgradingAClassRaisesItsShuttlesLoad()
        {
            using var phone = Phone.Player(edit: save =>
            {
                Phone.Collect(save, 8);
                save["Resources"]["Money"] = 5000;
            });
            // Screens: [0] with the upgrades popup open, [1] after "item 0" bought the first class
            // level.
            var screens = Screen.All(phone.Run("wait 0.5", "tap 0", "upgrades", "wait 0.5", "state", "item 0", "state"));

            Assert.Equal("UpgradesButton", screens[0].Button("UpgradesButton"));
            Assert.Equal("Class 1", screens[0].Text("ClassItem(Clone)/classText"));
            Assert.Equal("1 lvl", screens[0].Text("ClassItem(Clone)/levelText"));
            Assert.Equal("x1.0", screens[0].Text("ClassItem(Clone)/maxLoadText"));
            Assert.Equal("2000", screens[0].Text("ClassItem(Clone)/BuyButton/Price"));

            Assert.Equal("2 lvl", screens[1].Text("ClassItem(Clone)/levelText"));
            Assert.Equal(3000, screens[1].Coins);
            // The load saved for the shuttle in place 1 rises to 1.175 after the level, checked to
            // six decimals.
            Assert.Equal(1.175, (double)Phone.Items(phone.Save["Resources"]["TavernPlaces"])[1]["UnitData"]["MaxMailsValue"], 6);

            // without the coins nothing happens
            phone.EditSave(save => save["Resources"]["Money"] = 100);
            // This run starts at level 2 from the save; with 100 coins, under the 2000 asked
            // before, level and coins stay as they were.
            var screen = phone.Play("upgrades", "wait 0.5", "item 0", "state");
            Assert.Equal("2 lvl", screen.Text("ClassItem(Clone)/levelText"));
            Assert.Equal(100, screen.Coins);
        }

        [Fact]
        public void HiredPilotsFlyTheShuttlesOnByThemselves()
        {
            using var phone = Phone.Player(edit: save =>
            {
                Phone.Collect(save, 6);
                save["Resources"]["Money"] = 6000;
            });
            // Six opened shuttles leave the pilots button hidden; the next run opens a seventh.
            Assert.Equal("PilotsButton(hidden)", phone.Play("state").Button("PilotsButton"));

            phone.EditSave(save => Phone.Collect(save, 7));
            var screen = phone.Play("wait 0.5", "tap 0", "pilots", "wait 0.5", "item 0", "close", "wait 5", "state");
            // the pilot costs 5000; the shuttle delivered twice instead of coming back after once
            Assert.Equal(1010, screen.Coins);
            // "@" marks the shuttle flown by a pilot, both in its cell and in space.
            Assert.Equal("S1@", screen.Cells[0]);
            Assert.Equal(new[] { "S1@" }, screen.Space);
        }

        [Fact]
        public void PopupsCloseByTheirButtonAndTheTopOneByTheBackKey()
        {
            // 49 saved deliveries make the next one the 50th, which brings the level-up popup.
            using var phone = Phone.Player(edit: save => save["Resources"]["NumberOfDeliveries"] = 49);
            // Screens: [0] with Discord open after "tap 1", [1] after "close", [2] after reopening
            // and a delivery, [3] after the first "back", [4] after the second.
            var screens = Screen.All(phone.Run("wait 0.5", "tap 0", "discord", "wait 0.5", "tap 1", "state", "close", "wait 0.5", "state",
                "discord", "wait 2.5", "state", "back", "wait 0.5", "state", "back", "wait 0.5", "state"));

            // the open popup takes the tap: no NoSpacePopup for the second shuttle
            Assert.Equal(new[] { "DiscordPopup" }, screens[0].Popups);
            Assert.Equal("S1", screens[0].Cells[1]);
            // "close" leaves no popup counted as open.
            Assert.Equal(0, screens[1].PopupCount);
            // the delivery's level-up opens over the open popup
            Assert.Equal(new[] { "DiscordPopup", "PlayerLevelUpPopup" }, screens[2].Popups);
            Assert.Equal(2, screens[2].PopupCount);
            Assert.Equal(new[] { "DiscordPopup" }, screens[3].Popups);
            // the first Discord popup, closed and destroyed, no longer takes the back key before this one
            Assert.Empty(screens[4].Popups);
            Assert.Equal(0, screens[4].PopupCount);
        }

        [Fact]
        public void GoingToTheBackgroundSavesAndSchedulesThePiggyBankNotification()
        {
            using var phone = Phone.Player();
            string output = phone.Run("wait 0.5", "tap 0", "pause", "resume");
            Assert.Contains("Notification scheduled: \"Your 💰 is full!\" in 14400 s", output);
            // Takes the first line printed after the "> resume" echo.
            Assert.EndsWith("Notifications cancelled", output.Split("> resume")[1].Trim().Split("\n")[0].Trim());
            // The shuttle's busy state in space is on disk after the run, which shows the pause
            // wrote the save.
            Assert.Equal(1, (int)Phone.Items(phone.Save["Space"]["Places"])[0]["BusyState"]);

            // A fresh phone with no shuttle sent pauses without scheduling the notification.
            using var newPlayer = new Phone();
            Assert.DoesNotContain("Notification scheduled", newPlayer.Run("pause", "resume"));
        }
    }
}
